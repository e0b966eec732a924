/*
 * Offers one continue per game after a loss. Display either shows the panel with a timed progress
 * bar and pauses the game, or goes straight to game over when any of these apply: no internet, a
 * Windows Store player, a continue already spent, or, on Android or iPhone, no loaded reward
 * video. Update drains the timer in real time and asks UIController to hide the panel when it runs
 * out. Hide then shows game over unless Yes set _selectedYes. GameContinue spends the offer, and
 * GameContinueReset, called by UIGame at each game start, restores it.
 */
using UnityEngine;
using UnityEngine.UI;

using Sirenix.OdinInspector;

using System.Collections;

[DisallowMultipleComponent]
public class UIGameContinue : MonoBehaviour
{
    private UIController _uiController;
    private UIAnimator _uiAnimator;

    private WorldController _worldController;

    [SerializeField]
    private Image _progressBarImage;
    [SerializeField]
    private GameObject _noButtonGameObject;
    /// <summary>
    /// Guards DisplayNoButtonOnDelay so only one delay coroutine runs at a time; HideNoButton
    /// clears it again.
    /// </summary>
    private bool _displayingNoButton;
    private Coroutine _noButtonDelayCoroutine;

    [SerializeField]
    private bool _countUp;
    [ReadOnly]
    [SerializeField]
    private bool _timerEnabled;
    [SerializeField]
    [ReadOnly]
    private float _timer;
    [Range(0f, 10f)]
    [SerializeField]
    private float _maxTime = 5f;
    [SerializeField]
    [Range(0f, 1f)]
    [ReadOnly]
    private float _amount;
    [ReadOnly]
    [SerializeField]
    private bool _gameContinueEnabled = true;
    private bool _selectedYes;

    private void Awake()
    {
        _uiController = FindObjectOfType<UIController>();
        _uiAnimator = GetComponent<UIAnimator>();
        _worldController = FindObjectOfType<WorldController>();
    }

    private void Start()
    {
    }

    /// <summary>
    /// Uses unscaled time, so the countdown runs regardless of Time.timeScale. With _maxTime 5 and
    /// 2.5 s elapsed, _timer is 2.5 and the bar reads 0.5 in either mode. The hide fires once
    /// _timer is 0.04 s or less, because 0.008 and 1 - 0.992 are both 0.8% of 5 s.
    /// </summary>
    private void Update()
    {
        if (!_timerEnabled)
        {
            return;
        }

        // Clamping at zero keeps the fill ratio between 0 and 1.
        _timer = Mathf.Max(_timer - Time.unscaledDeltaTime, 0f);
        if(_timer >= 0)
        {
            if (_countUp)
            {
                _amount = 1 - _timer / _maxTime;
                SetProgressBarAmount(_amount);
                if (_amount >= 0.992f)
                {
                    _uiController.UIHide();
                }
            }
            else
            {
                _amount = _timer / _maxTime;
                SetProgressBarAmount(_amount);
                if (_amount <= 0.008f)
                {
                    _uiController.UIHide();
                }
            }
        }
    }

    public void Display(bool displayUIBackground)
    {
        if (!GameController.Instance.CheckInternetAvailability())
        {
            _uiController.UIGameOver();
            return;
        }

        if (Application.platform == RuntimePlatform.WSAPlayerARM || Application.platform == RuntimePlatform.WSAPlayerX64 || Application.platform == RuntimePlatform.WSAPlayerX86)
        {
            _uiController.UIGameOver();
            return;
        }

        if (!_gameContinueEnabled)
        {
            _uiController.UIGameOver();
            return;
        }

        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (!AdController.Instance.IsRewardBasedVideoAdLoaded())
            {
                _uiController.UIGameOver();
                return;
            }
        }

        if (displayUIBackground)
        {
            _uiAnimator.DisplayBackgroundAnimation();
        }

        _uiAnimator.DisplayAnimation();
        _uiController.PushUI(UIController.UIType.GameContinue);

        // Starting at _maxTime makes a countdown bar begin full and a count-up bar begin empty.
        _timer = _maxTime;
        _timerEnabled = true;

        GameController.Instance.PauseGame();

        _noButtonGameObject.SetActive(false);
        // The no button is hidden first and shown again 0.7 s of real time later by
        // NoButtonDisplay.
        DisplayNoButtonOnDelay();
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

        HideNoButton();

        _timerEnabled = false;

        // If the game continue is cancelled, call game over UI.
        if (!_selectedYes)
        {
            _uiController.UIGameOver();
        }
        // Clearing the flag after the check means the next Display counts as a decline unless Yes
        // is pressed again.
        _selectedYes = false;
    }

    public void GameContinue()
    {
        // Spending the continue here means a second loss in the same game takes Display's early
        // game-over path.
        _gameContinueEnabled = false;
        _worldController.GameContinue();
    }

    public void GameContinueReset()
    {
        _gameContinueEnabled = true;
    }

    public void Yes()
    {
        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.ButtonClick);

        // Stopping the timer first keeps Update from hiding the panel while the choice is handled.
        _timerEnabled = false;

        // In the Windows editor the continue is granted at once without an ad, and _selectedYes is
        // set before UIHide so Hide does not route to game over. Elsewhere the reward video is
        // shown and GameContinue is not called here.
        if(Application.platform == RuntimePlatform.WindowsEditor)
        {
            _selectedYes = true;
            _uiController.UIHide();
            GameContinue();
        }
        else
        {
            _selectedYes = true;

            AdController.Instance.DisplayRewardBasedVideo(AdController.RewardBasedVideoAdType.GameContinue);
        }
    }

    public void SetProgressBarAmount(float amount)
    {
        _progressBarImage.fillAmount = amount;
    }

    public void DisplayNoButtonOnDelay()
    {
        if (_displayingNoButton)
        {
            return;
        }
        _noButtonDelayCoroutine = StartCoroutine(NoButtonDisplay());
        _displayingNoButton = true;
    }

    public void HideNoButton()
    {
        if(_noButtonDelayCoroutine == null)
        {
            return;
        }
        StopCoroutine(_noButtonDelayCoroutine);
        _displayingNoButton = false;
        _noButtonGameObject.SetActive(false);
    }

    IEnumerator NoButtonDisplay()
    {
        yield return new WaitForSecondsRealtime(0.7f);
        _noButtonGameObject.SetActive(true);
    }
}
