/*
 * Opens and closes the shop panel like the other UI panels, and equips a cab chosen in it. The
 * choice is written to the save data, saved at once, and then the player's sprite is refreshed.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class UIShop : MonoBehaviour
{
    private UIController _uiController;
    private UIAnimator _uiAnimator;

    public enum ShopItemType { YellowCab, GreenCab, PinkCab }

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
        _uiController.PushUI(UIController.UIType.Shop);

        UnityAnalyticsController.Instance.TriggerEvent("UIShop");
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

    public void EquipShopItem(int shopItemType)
    {
        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.ButtonClick);

        // The int is stored as given, read in ShopItemType order (0 YellowCab, 1 GreenCab, 2
        // PinkCab). A value outside that range is saved all the same.
        SaveGameController.Instance.SaveGameData.CurrentEquippedShopItem = shopItemType;
        SaveGameController.Instance.SaveGame();

        FindObjectOfType<PlayerController>().UpdatePlayerSprite();
    }
}
