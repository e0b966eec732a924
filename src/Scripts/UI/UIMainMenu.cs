/*
 * Shows the main menu. Display pushes UIType.MainMenu, clears the world once any game has been
 * played, and shows marketing prompts. Hide pops the menu and hides the cross-promotion.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class UIMainMenu : MonoBehaviour
{
    private UIController _uiController;
    private UIAnimator _uiAnimator;

    private WorldController _worldController;

    private void Awake()
    {
        _uiController = FindObjectOfType<UIController>();

        _uiAnimator = GetComponent<UIAnimator>();

        _worldController = FindObjectOfType<WorldController>();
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
        _uiController.PushUI(UIController.UIType.MainMenu);

        UnityAnalyticsController.Instance.TriggerEvent("UIMainMenu");

        // The counter rises above zero when UIGame.Display runs, so a menu shown before any game
        // skips ClearGame.
        if (GameController.Instance.GamePlayCounter > 0)
        {
            _worldController.ClearGame();
        }

        // The remove-ads prompt is skipped when returning from Options, Credits, Shop, IAPShop or
        // Mission, while the cross-promotion shows on every Display.
        if (_uiController.PreviouslyUsedUI != UIController.UIType.Options
            && _uiController.PreviouslyUsedUI != UIController.UIType.Credits
            && _uiController.PreviouslyUsedUI != UIController.UIType.Shop
            && _uiController.PreviouslyUsedUI != UIController.UIType.IAPShop
            && _uiController.PreviouslyUsedUI != UIController.UIType.Mission)
        {
            UIMarketingController.Instance.DisplayRemoveAds();
        }
        UIMarketingController.Instance.DisplayCrossPromotion();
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

        UIMarketingController.Instance.HideCrossPromotion();
    }
}
