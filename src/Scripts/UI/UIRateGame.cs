/*
 * Opens and closes the rate-the-game panel with the same background and stack handling as the
 * pause panel, but never pauses or resumes the game. It also decides from the game-over count
 * whether the panel may appear.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class UIRateGame : MonoBehaviour
{
    private UIController _uiController;
    private UIAnimator _uiAnimator;

    [SerializeField] private int _gameOverCounterToDisplay = 3;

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
        _uiController.PushUI(UIController.UIType.RateGame);

        UnityAnalyticsController.Instance.TriggerEvent("UIRateGame");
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

    public bool CanDisplay()
    {
        // This is an exact match, not a threshold. With the default of 3 it is true when the count
        // is 3 and false at 2, 4 and every other count.
        return GameController.Instance.GameOverCounter == _gameOverCounterToDisplay;
    }

    public void UIRateGameDisplayIOS()
    {
        GameController.Instance.RateGame();
    }
}
