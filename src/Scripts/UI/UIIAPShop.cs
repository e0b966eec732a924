/*
 * Runs a coin shop screen. Display and Hide push and pop UIType.IAPShop on UIController. Each buy
 * method either charges a fixed coin price, refreshes the coin readout and saves the game, or
 * shows UIInfo's not-enough-coins message.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class UIIAPShop : MonoBehaviour
{
    private UIController _uiController;
    private UIInfo _uiInfo;
    private UIViewCoin _uiViewCoin;
    private UIAnimator _uiAnimator;

    private void Awake()
    {
        _uiController = FindObjectOfType<UIController>();
        _uiInfo = FindObjectOfType<UIInfo>();
        _uiViewCoin = FindObjectOfType<UIViewCoin>();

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
        _uiController.PushUI(UIController.UIType.IAPShop);

        UnityAnalyticsController.Instance.TriggerEvent("UIIAPShop");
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

    /// <summary>
    /// The check lets the player spend down to zero: with 100 coins, a price of 100 passes and
    /// leaves 0, while 99 coins fails and nothing is changed or saved.
    /// </summary>
    public void BuyFirstExampleItem()
    {
        int price = 100;
        if(price > SaveGameController.Instance.SaveGameData.Coin)
        {
            _uiInfo.FailedCoinPurchase();
            return;
        }
        // Coins are deducted before the readout refresh and the save, so both see the new balance.
        SaveGameController.Instance.SaveGameData.Coin -= price;

        _uiViewCoin.UpdateCoinText(0.25f);

        SaveGameController.Instance.SaveGame();
    }

    /// <summary>
    /// Same flow as BuyFirstExampleItem, with a price of 200.
    /// </summary>
    public void BuySecondExampleItem()
    {
        int price = 200;
        if (price > SaveGameController.Instance.SaveGameData.Coin)
        {
            _uiInfo.FailedCoinPurchase();
            return;
        }
        SaveGameController.Instance.SaveGameData.Coin -= price;

        _uiViewCoin.UpdateCoinText(0.25f);

        SaveGameController.Instance.SaveGame();
    }
}
