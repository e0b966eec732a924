/*
 * Shows one-button info messages. Each public message method writes a type, title and body through
 * Setup, then asks UIController to open the panel. Display pushes UIType.Info; for the hack
 * message, it also disables the OK button and removes the background's button listeners. Hide pops
 * the panel and hides or restores the background like the other screens.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

[DisallowMultipleComponent]
public class UIInfo : MonoBehaviour
{
    private enum InfoType
    {
        Hacked,
        FailedInternetConnection,
        SentFeedback,
        FailedCoinPurchase,
		FailedToLoadRewardBasedVideoAd,
    }

    private UIController _uiController;
    private UIAnimator _uiAnimator;

    [SerializeField]
    private TextMeshProUGUI _titleText;
    [SerializeField]
    private TextMeshProUGUI _contentText;
    [SerializeField]
    private Button _okButton;

    /// <summary>
    /// Holds the last message type set by Setup. Display reads it to choose the hack handling, and
    /// it stays until the next Setup.
    /// </summary>
    private InfoType _info;

    private void Awake()
    {
        _uiController = FindObjectOfType<UIController>();
        _uiAnimator = GetComponent<UIAnimator>();
    }

    private void Start()
    {
    }

    public void Display(bool displayUIBackground)
    {
        if (displayUIBackground)
        {
            _uiAnimator.DisplayBackgroundAnimation();
        }

        _uiAnimator.DisplayAnimation();
        _uiController.PushUI(UIController.UIType.Info);

        // Only the hack message disables the OK button and strips the background's listeners, so
        // neither the button nor a background tap dismisses it by those routes.
        if(_info == InfoType.Hacked)
        {
            _okButton.interactable = false;
            _uiController.RemoveUIBackgroundButtonListeners();
        }
    }

    public void Hide(bool hideUIBackground)
    {
        if (hideUIBackground)
        {
            _uiAnimator.HideBackgroundAnimation();
        }
        else
        {
            _uiController.SetUIBackgroundToPreviousUI();
        }

        _uiAnimator.HideAnimation();
        _uiController.PopUI();
    }

    public void Hacked()
    {
        InfoType info = InfoType.Hacked;
        string titleText = "Hacked";
        string contentText = "Hack detected! Change save file back to original data!";
        // Setup runs before UIController.UIInfo so the text and _info are in place when the panel
        // is requested.
        Setup(info, titleText, contentText);

        _uiController.UIInfo();
    }

    public void FailedInternetConnection()
    {
        InfoType info = InfoType.FailedInternetConnection;
        string titleText = "Internet Failed";
        string contentText = "Not connected to the internet!";
        Setup(info, titleText, contentText);

        _uiController.UIInfo();
    }

    public void SentFeedback()
    {
        InfoType info = InfoType.SentFeedback;
        string titleText = "Feedback";
        string contentText = "Successfully sent. Thank you for your feedback!";
        Setup(info, titleText, contentText);

        _uiController.UIInfo();
    }

    public void FailedCoinPurchase()
    {
        InfoType info = InfoType.FailedCoinPurchase;
        string titleText = "Purchase";
        string contentText = "The purchase failed, not enough coins!";
        Setup(info, titleText, contentText);

        _uiController.UIInfo();
    }

    public void FailedToLoadRewardBasedVideoAd()
    {
        InfoType info = InfoType.FailedToLoadRewardBasedVideoAd;
        string titleText = "Failed to Load Video Ad";
        string contentText = "Sorry, there are no reward ads available at the moment. Please try again later!";
        Setup(info, titleText, contentText);

        _uiController.UIInfo();
    }

    /// <summary>
    /// Every message method funnels through here. A new message needs an InfoType value and a
    /// method that calls Setup and then UIController.UIInfo; only the Hacked value triggers special
    /// handling in Display.
    /// </summary>
    private void Setup(InfoType info, string titleText, string contentText)
    {
        _info = info;
        _titleText.text = titleText;
        _contentText.text = contentText;
    }
}
