using TMPro;
using UnityEngine;

[DisallowMultipleComponent]
public class UIOptions : MonoBehaviour
{
    private UIController _uiController;
    private UIAnimator _uiAnimator;

    [SerializeField] private TextMeshProUGUI _vibrateText;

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
        _uiController.PushUI(UIController.UIType.Options);

        UnityAnalyticsController.Instance.TriggerEvent("UIOptions");

        // Refreshed on every open, so the label follows the saved value even if it changed while
        // the screen was closed.
        UpdateGameUI();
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

    public void UpdateGameUI()
    {
        // The label is derived only from the saved VibrateEnabled flag.
        _vibrateText.text = SaveGameController.Instance.SaveGameData.VibrateEnabled ? "VIBRATE: ON" : "VIBRATE: OFF";
    }

    public void ToggleVibrate()
    {
        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.ButtonClick);

        // Saved right away so the toggle persists, then the label is redrawn from the saved value.
        SaveGameController.Instance.SaveGameData.VibrateEnabled = !SaveGameController.Instance.SaveGameData.VibrateEnabled;
        SaveGameController.Instance.SaveGame();

        UpdateGameUI();
    }
}
