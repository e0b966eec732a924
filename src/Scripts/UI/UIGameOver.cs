/*
 * Shows the game-over screen. Display records a new high score, refreshes the score texts, updates
 * counters, fairness and analytics, and counts down the saved ad delay. It then settles a mission
 * completed during play, offers either the rate-game prompt or an interstitial ad, and pauses the
 * game. Hide pops the screen, resumes the game and removes the banner.
 */
using UnityEngine;
using TMPro;

[DisallowMultipleComponent]
public class UIGameOver : MonoBehaviour
{
    private UIController _uiController;
    private UIRateGame _uiRateGame;
    private UIConfirm _uiConfirm;
    private UIAnimator _uiAnimator;

    [SerializeField]
    private TextMeshProUGUI _scoreText;
    [SerializeField]
    private TextMeshProUGUI _highScoreText;

    private void Awake()
    {
        _uiController = FindObjectOfType<UIController>();
        _uiRateGame = FindObjectOfType<UIRateGame>();
        _uiConfirm = FindObjectOfType<UIConfirm>();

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
        _uiController.PushUI(UIController.UIType.GameOver);

        // The high score is raised and saved before the texts are set, so both lines show the new
        // best; an equal score leaves it untouched.
        if(SaveGameController.Instance.SaveGameData.Score > SaveGameController.Instance.SaveGameData.HighScore)
        {
            SaveGameController.Instance.SaveGameData.HighScore = SaveGameController.Instance.SaveGameData.Score;
            SaveGameController.Instance.SaveGame();
        }
        SetScoreText();
        SetHighScoreText();

        GameController.Instance.IncrementGameOverCounter();

        FairnessController.Instance.AdjustFairness();

        if (GameController.Instance.GameOverCounter == 1)
        {
            UnityAnalyticsController.Instance.TriggerEvent("GameOver");
        }
        else
        {
            UnityAnalyticsController.Instance.TriggerEvent("GameOverMultiple");
        }

        // The delay counter only counts down to zero, e.g. 2 becomes 1 and then 0, and it is saved
        // each time it changes.
        if (SaveGameController.Instance.SaveGameData.AdDelayCounter > 0)
        {
            SaveGameController.Instance.SaveGameData.AdDelayCounter--;
            SaveGameController.Instance.SaveGame();
        }

        AdController.Instance.CheckInternetConnectionAndRequest();

        // The completion is reported once and the flag is cleared, so a later Display does not
        // report it again.
        if (MissionController.Instance.MissionCompleteDuringGameplay)
        {
            _uiConfirm.MissionComplete();
            MissionController.Instance.ResetMissionCompleteDuringGameplay();
        }

        // iPhone players get the platform-specific rate prompt, while others go through
        // UIController's rate screen. When no prompt is due, the banner is swapped for an
        // interstitial.
        if (_uiRateGame.CanDisplay())
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
				_uiRateGame.UIRateGameDisplayIOS();
            }
            else
            {
                _uiController.UIRateGame();
            }
        }
        else
        {
            AdController.Instance.HideBanner();
            AdController.Instance.DisplayInterstitial();
        }

        // The banner comes back only in the no-prompt case.
        if (!_uiRateGame.CanDisplay())
        {
            AdController.Instance.DisplayBanner();
        }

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
            _uiController.SetUIBackgroundToPreviousUI();
        }

        _uiAnimator.HideAnimation();
        _uiController.PopUI();

        GameController.Instance.ResumeGame();

        AdController.Instance.HideBanner();
    }

    public void SetScoreText()
    {
        _scoreText.text = "CASH: " + GameController.Instance.NumberToStringCommaNumber(SaveGameController.Instance.SaveGameData.Score);
    }

    public void SetHighScoreText()
    {
        _highScoreText.text = "MOST CASH: " + GameController.Instance.NumberToStringCommaNumber(SaveGameController.Instance.SaveGameData.HighScore);
    }
}
