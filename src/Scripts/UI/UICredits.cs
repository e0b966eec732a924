/*
 * Credits panel: Display and Hide play its animations and push or pop Credits on UIController, and
 * two buttons open external developer pages in the browser.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class UICredits : MonoBehaviour
{
    private UIController _uiController;
    private UIAnimator _uiAnimator;

    private void Awake()
    {
        _uiController = FindObjectOfType<UIController>();
        _uiAnimator = GetComponent<UIAnimator>();
    }

    private void Start()
    {        
    }

    /// <summary>
    /// True also plays the background animation. Each opening sends a UICredits analytics event.
    /// </summary>
    public void Display(bool displayUIBackground)
    {
        if (displayUIBackground)
        {
            _uiAnimator.DisplayBackgroundAnimation();
        }

        _uiAnimator.DisplayAnimation();
        _uiController.PushUI(UIController.UIType.Credits);

        UnityAnalyticsController.Instance.TriggerEvent("UICredits");
    }

    /// <summary>
    /// False keeps the background and moves it under the previous screen before the pop, while
    /// _previousUI still names that screen. True animates the background out instead.
    /// </summary>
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
    /// Picks the store page by platform: the Windows editor and Android share one page, iOS has its
    /// own, and Windows Store players use the first. Other platforms open nothing, though the click
    /// sound and analytics event still fire.
    /// </summary>
    public void IxdetroGames()
    {
        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.ButtonClick);
        UnityAnalyticsController.Instance.TriggerEvent("UIButtonIxdetroGamesStore");

        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL("https://store.example/developer/studio-games");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer) // iOS
        {
            Application.OpenURL("https://apps.example/developer/studio-games");
        }
        else if (Application.platform == RuntimePlatform.WSAPlayerARM || Application.platform == RuntimePlatform.WSAPlayerX64 || Application.platform == RuntimePlatform.WSAPlayerX86)
        {
            Application.OpenURL("https://store.example/developer/studio-games");
        }
    }

    /// <summary>
    /// Opens the same social page on every platform, after the click sound and analytics event.
    /// </summary>
    public void IxdetroGamesFacebook()
    {
        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.ButtonClick);
        UnityAnalyticsController.Instance.TriggerEvent("UIButtonIxdetroGamesFacebook");

        Application.OpenURL("https://social.example/studio-games/about/");
    }
}
