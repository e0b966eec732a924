/*
 * Shows a countdown that pauses gameplay. Display pushes Countdown, pauses the game and counts the
 * text down once per real-time second, then asks UIController.UIHide to close it. That call
 * reaches Hide(false), which reparents the background, pops the stack and resumes the game.
 */
using Sirenix.OdinInspector;
using System.Collections;
using TMPro;
using UnityEngine;

[DisallowMultipleComponent]
public class UICountdown : MonoBehaviour
{
    private UIController _uiController;
    private UIAnimator _uiAnimator;

    [ShowIf("_countdownEnabled", true)] [SerializeField] private TextMeshProUGUI _countdownText;
    [ShowIf("_countdownEnabled", true)] [SerializeField] private int _seconds;
    [SerializeField] private bool _countdownEnabled = true;
    [ShowIf("_countdownEnabled", true)] [SerializeField] private bool _countdownEnabledOnGameplay = true;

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
        _uiController.PushUI(UIController.UIType.Countdown);

        GameController.Instance.PauseGame();

        StartCoroutine(CountdownTimer());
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

        GameController.Instance.ResumeGame();
    }

    /// <summary>
    /// Used when pause is closed; it requires both flags.
    /// </summary>
    public void CountdownGamePlay()
    {
        if (_countdownEnabled && _countdownEnabledOnGameplay)
        {
            _uiController.UICountdown();
        }
    }
      
    /// <summary>
    /// Ignores the gameplay flag and checks only the master switch.
    /// </summary>
    public void CountdownAnywhere()
    {
        if (!_countdownEnabled)
        {
            return;
        }

        _uiController.UICountdown();
    }

    /// <summary>
    /// Real-time waits keep counting while the game is paused. With _seconds = 3 the text reads 3,
    /// 2, 1 over about three seconds. With 0 or less there is no yield, so UIHide runs at once
    /// inside StartCoroutine. If UIHide is disabled, the panel stays open.
    /// </summary>
    private IEnumerator CountdownTimer()
    {
        for (int i = _seconds; i > 0; i--)
        {
            _countdownText.text = i.ToString();
            yield return new WaitForSecondsRealtime(1f);
        }

        _uiController.UIHide();
    }
}
