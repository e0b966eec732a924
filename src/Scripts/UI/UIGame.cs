/*
 * Runs the in-game overlay. Display starts a play session, Hide tears the overlay down, and
 * UpdateMissionInfo and FlairMissionInfo drive the mission readout. Display and Hide work as a
 * pair around the shared UIController stack: each animates in or out and pushes or pops
 * UIType.Game. When asked, they also animate the shared background; when Hide keeps the
 * background, it asks UIController to restore the previous screen's background instead. Display
 * re-enables the continue offer and clears the mission-complete flag, so each session starts
 * fresh. It also hides the reward-video button and shows the banner, both of which Hide reverses.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

[DisallowMultipleComponent]
public class UIGame : MonoBehaviour
{
    private UIController _uiController;
    private UIGameContinue _uiGameContinue;
    private UITutorial _uiTutorial;

    private UIAnimator _uiAnimator;

    private WorldController _worldController;

    [SerializeField]
    private GameObject _rewardBasedVideoAdButtonGameObject;

    [SerializeField]
    private TextMeshProUGUI _missionContentText;
    [SerializeField]
    private TextMeshProUGUI _missionCurrentCounterText;
    [SerializeField]
    private TextMeshProUGUI _missionMaxCounterText;
    [SerializeField]
    private TextMeshProUGUI _missionCompleteText;
    private RectTransform _missionCompleteTextRectTransform;

    /// <summary>
    /// References are looked up once here, so the other controllers must already be in the scene
    /// when this component wakes. A UIAnimator must sit on the same object, and the stamp's
    /// RectTransform is cached for the scale punch in FlairMissionInfo.
    /// </summary>
    private void Awake()
    {
        _uiController = FindObjectOfType<UIController>();
        _uiGameContinue = FindObjectOfType<UIGameContinue>();
        _uiTutorial = FindObjectOfType<UITutorial>();

        _uiAnimator = GetComponent<UIAnimator>();

        _missionCompleteTextRectTransform = _missionCompleteText.GetComponent<RectTransform>();

        _worldController = FindObjectOfType<WorldController>();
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
        _uiController.PushUI(UIController.UIType.Game);

        // The counter is raised before the check below, so the first call sees 1 and sends
        // "GamePlay", while later calls send "GamePlayMultiple".
        GameController.Instance.IncrementGamePlayCounter();

        _uiTutorial.DisplayTutorial();
        _worldController.StartGame();

        // Re-enables the continue offer that UIGameContinue.GameContinue turns off, so each new
        // game gets its own continue.
        _uiGameContinue.GameContinueReset();

		UIMarketingController.Instance.HideRemoveAds();
        _rewardBasedVideoAdButtonGameObject.SetActive(false);

        // The flag is cleared before UpdateMissionInfo reads it, so the readout opens in the
        // counter or all-done layout, never the completed layout.
        MissionController.Instance.ResetMissionCompleteDuringGameplay();
        UpdateMissionInfo();

        if (GameController.Instance.GamePlayCounter == 1)
        {
            UnityAnalyticsController.Instance.TriggerEvent("GamePlay");
        }
        else
        {
            UnityAnalyticsController.Instance.TriggerEvent("GamePlayMultiple");
        }

        AdController.Instance.DisplayBanner();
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

        AdController.Instance.HideBanner();

        _rewardBasedVideoAdButtonGameObject.SetActive(true);
    }

    /// <summary>
    /// Picks one of three layouts. If the mission completed during this game, the stamp is shown
    /// and the counters are blanked. If the mission is still in range, it shows the content with
    /// "current" and "/max", e.g. "3" and "/10". If CurrentMissionType is past LastMissionType, it
    /// shows a fixed all-done message.
    /// </summary>
    public void UpdateMissionInfo()
    {
        if (MissionController.Instance.MissionCompleteDuringGameplay)
        {
            // Reads the entry keyed one below CurrentMissionType rather than CurrentMissionData,
            // so the text shown comes from the preceding mission type.
            MissionData missionData = AssetController.Instance.MissionAsset.MissionDictionary[MissionController.Instance.CurrentMissionType - 1];
            _missionContentText.text = missionData.Content;
            _missionCurrentCounterText.text = string.Empty;
            _missionMaxCounterText.text = string.Empty;
            _missionCompleteText.gameObject.SetActive(true);
        }
        else if (MissionController.Instance.CurrentMissionType <= MissionController.Instance.LastMissionType)
        {
            _missionContentText.text = MissionController.Instance.CurrentMissionData.Content;
            _missionCurrentCounterText.text = MissionController.Instance.CurrentMissionData.CurrentCounter.ToString();
            _missionMaxCounterText.text = ("/" + MissionController.Instance.CurrentMissionData.MaxCounter.ToString());
            _missionCompleteText.gameObject.SetActive(false);
        }
        else
        {
            _missionContentText.text = "Missions Complete!";
            _missionCurrentCounterText.text = string.Empty;
            _missionMaxCounterText.text = string.Empty;
            _missionCompleteText.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Plays feedback to match the layout UpdateMissionInfo chose. For a completed mission, it
    /// punches the stamp's scale for 2.5 s, snaps it to a highlight color, holds 1 s, fades to
    /// white over 1.5 s and plays a sound. Otherwise it nudges the counter up and flashes it,
    /// holding 0.1 s before a 0.4 s fade back to white.
    /// </summary>
    public void FlairMissionInfo()
    {
        if (MissionController.Instance.MissionCompleteDuringGameplay)
        {
            _missionCompleteTextRectTransform.DOPunchScale(new Vector3(0.1f, 0.1f, 0.1f), 2.5f, 10, 0).SetRelative();

            Sequence colorMissionCompleteText = DOTween.Sequence();
            colorMissionCompleteText.Append(_missionCompleteText.DOColor(new Color(82f / 255f, 240f / 255f, 89f / 255f), 0.01f));
            colorMissionCompleteText.AppendInterval(1f);
            colorMissionCompleteText.Append(_missionCompleteText.DOColor(Color.white, 1.5f));

            AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.MissionComplete);
        }
        else
        {
            _missionCurrentCounterText.GetComponent<RectTransform>().DOPunchAnchorPos(new Vector3(0, 0.1f, 0), 0.2f, 0, 0f, false).SetRelative(true);

            Sequence colorMissionCurrentCounterText = DOTween.Sequence();
            colorMissionCurrentCounterText.Append(_missionCurrentCounterText.DOColor(new Color(82f / 255f, 240f / 255f, 89f / 255f), 0.01f));
            colorMissionCurrentCounterText.AppendInterval(0.1f);
            colorMissionCurrentCounterText.Append(_missionCurrentCounterText.DOColor(Color.white, 0.4f));
        }
    }
}
