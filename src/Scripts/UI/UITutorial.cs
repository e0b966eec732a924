/*
 * Opens and closes the tutorial panel like the other UI panels. DisplayTutorial asks the
 * UIController to open the tutorial only while the game-play counter is at 1.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class UITutorial : MonoBehaviour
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

    public void Display(bool displayUIBackground)
    {
        if (displayUIBackground)
        {
            _uiAnimator.DisplayBackgroundAnimation();
        }

        _uiAnimator.DisplayAnimation();
        _uiController.PushUI(UIController.UIType.Tutorial);

        UnityAnalyticsController.Instance.TriggerEvent("UITutorial");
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

    public void DisplayTutorial()
    {
        // On a count of 0, 2 or any other value nothing happens, so this path opens the tutorial
        // on that single count only.
        if (GameController.Instance.GamePlayCounter == 1)
        {
            _uiController.UITutorial();
        }
    }
}
