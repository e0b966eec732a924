/*
 * Runs one reusable confirmation dialog. Each request method fills in a title, a rich-text message
 * and a ConfirmType, then asks UIController to show the dialog, and Yes carries out the action for
 * the stored type. Display and Hide push and pop the dialog's entry on the controller and, when
 * asked, show or hide the shared background through the UIAnimator on the same object.
 */
using TMPro;
using UnityEngine;

[DisallowMultipleComponent]
public class UIConfirm : MonoBehaviour
{
    private UIController _uiController = null;
    private UIOptions _uiOptions = null;
    private UIAnimator _uiAnimator;

    [SerializeField] private TextMeshProUGUI _titleText = null;
    [SerializeField] private TextMeshProUGUI _contentText = null;

    public enum ConfirmType {QuitApplication, ResetGame, RewardBasedVideoAdItem, MissionComplete}
    /// <summary>
    /// Set only by Setup, so Yes acts on whichever request method ran last.
    /// </summary>
    private ConfirmType _confirm;

    #region Start
    private void Awake() {
        _uiController = FindObjectOfType<UIController>();
        _uiOptions = FindObjectOfType<UIOptions>();
        _uiAnimator = GetComponent<UIAnimator>();
    }

    private void Start() {
    }
    #endregion

    #region Display, Hide
    public void Display(bool displayUIBackground) {
        if (displayUIBackground) _uiAnimator.DisplayBackgroundAnimation();
        _uiAnimator.DisplayAnimation();
        _uiController.PushUI(UIController.UIType.Confirm);
    }
    public void Hide(bool hideUIBackground) {
        if (hideUIBackground) _uiAnimator.HideBackgroundAnimation();
        else _uiController.SetUIBackgroundToPreviousUI();
        _uiAnimator.HideAnimation();
        _uiController.PopUI();
    }

    public void Yes() {
        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.ButtonClick);

        if (_confirm == ConfirmType.QuitApplication) {
            // In the Windows editor Yes returns without quitting or hiding anything, so the dialog
            // stays open there.
            if (Application.platform == RuntimePlatform.WindowsEditor) return;
            else Application.Quit();
        } else if (_confirm == ConfirmType.ResetGame) {
            // Score and coins are zeroed, the save data is reset and the cross-promotion list is
            // rebuilt before SaveGame, so the stored data holds the reset state.
            GameController.Instance.SetScore(0, 0.2f);
            GameController.Instance.SetCoin(0, 0.2f);
            SaveGameController.Instance.SaveGameData.ResetGame();
            
            UIMarketingController.Instance.SetupCrossPromotionGameNameAvailableList();

            SaveGameController.Instance.SaveGame();

            _uiController.UIHide();
            
            _uiController.UIHide();
            
            _uiOptions.UpdateGameUI();
        } else if (_confirm == ConfirmType.RewardBasedVideoAdItem) {
            // The dialog is closed before the reward is handled; in the Windows editor coins are
            // added directly instead of showing a video ad.
            _uiController.UIHide();

            if (Application.platform == RuntimePlatform.WindowsEditor) GameController.Instance.AddCoin(AdController.Instance.AdmobRewardBasedVideoRewardAmount, 0.2f);
            else AdController.Instance.DisplayRewardBasedVideo(AdController.RewardBasedVideoAdType.Item);
        } else if (_confirm == ConfirmType.MissionComplete) {
            _uiController.UIHide();
            _uiController.UIMainMenu();
            _uiController.UIMission();
        }
    }

    #endregion

    #region UI Confirm Button
    public void QuitApplication() {
        ConfirmType confirm = ConfirmType.QuitApplication;
        string titleText = "Exit Game";
        // The strings use TextMeshPro rich-text colour tags to highlight part of the message.
        string contentText = "Would you like to <#FF5765FF>exit the game</color>?";
        Setup(confirm, titleText, contentText);

        // Setup must run before UIConfirm, so the dialog shows the new texts and Yes acts on the
        // new type.
        _uiController.UIConfirm();
    }

    public void ResetGame() {
        ConfirmType confirm = ConfirmType.ResetGame;
        string titleText = "Reset Game";
        string contentText = "Are you sure you want to <#FF5765FF>reset the game</color>?";
        Setup(confirm, titleText, contentText);

        _uiController.UIConfirm();
    }

    public void RewardBasedVideoAdItem() {
        ConfirmType confirm = ConfirmType.RewardBasedVideoAdItem;
        string titleText = "Reward Video Ad";
        // The reward amount is read when the request is made, and it is the same amount the editor
        // path of Yes adds.
        string contentText = "Watch whole video to get <#EBFF57FF>" + AdController.Instance.AdmobRewardBasedVideoRewardAmount + " coins</color>?";
        Setup(confirm, titleText, contentText);

        _uiController.UIConfirm();
    }

    public void MissionComplete() {
        ConfirmType confirm = ConfirmType.MissionComplete;
        string titleText = "Mission Complete";
        string contentText = "Would you like to claim your <#57FF6DFF>mission reward</color> now?";
        Setup(confirm, titleText, contentText);

        _uiController.UIConfirm();
    }
    #endregion

    #region Setup Confirm
    private void Setup(ConfirmType confirm, string titleText, string contentText) {
        _confirm = confirm;
        _titleText.text = titleText;
        _contentText.text = contentText;
    }
    #endregion
}
