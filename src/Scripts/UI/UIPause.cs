/*
 * Opens and closes the pause panel. Display animates the panel in, pushes Pause onto the
 * UIController's stack, logs an analytics event and pauses the game. Hide animates the panel out,
 * pops the stack and resumes the game.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class UIPause : MonoBehaviour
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
        _uiController.PushUI(UIController.UIType.Pause);

        UnityAnalyticsController.Instance.TriggerEvent("UIPause");

        GameController.Instance.PauseGame();
    }

    public void Hide(bool hideUIBackground)
    {
        if (hideUIBackground)
        {
            _uiAnimator.HideBackgroundAnimation();
        }
        else
        {
            // When the background stays up, the controller sets it for the previous UI before this
            // panel is popped.
            _uiController.SetUIBackgroundToPreviousUI();
        }

        _uiAnimator.HideAnimation();
        _uiController.PopUI();

        GameController.Instance.ResumeGame();
    }
}
