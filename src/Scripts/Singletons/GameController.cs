/*
 * Persistent singleton for app-wide settings and services. In Start it applies the frame rate and
 * multitouch settings and finds the coin and score views. It also handles pausing through
 * timeScale, vibration gated by the saved setting, DOTween camera shakes one at a time, opening
 * the store page for each platform, and a pre-publish check of required fields. Coin and score
 * changes write into SaveGameController's data and then refresh the views. Coin changes are saved
 * at once, but SetScore does not save.
 */
using DG.Tweening;
using Sirenix.OdinInspector;
using UnityEngine;

[DisallowMultipleComponent]
public class GameController : MonoBehaviour
{
    // Public Properties
    public int GamePlayCounter => _gamePlayCounter;
    public int GameOverCounter => _gameOverCounter;
    public string UWPMicrosoftAdBannerAdUnitId => _uwpMicrosoftAdBannerAdUnitId;
    public string UWPMicrosoftAdBannerApplicationId => _uwpMicrosoftAdBannerApplicationId;
    public Sprite DefaultIconRoundedSprite => _defaultIconRoundedSprite;
    public string AndroidURL => _androidURL;
    public string IOSURL => _iOSURL;

    // Unity References
    public static GameController Instance;

    private UIViewCoin _uiViewCoin;
    private UIViewScore _uiViewScore;

    /// <summary>
    /// Both counters are kept only on this instance; nothing here writes them to the save data.
    /// </summary>
    [ReadOnly]
    [SerializeField]
    private int _gamePlayCounter;

    [ReadOnly]
    [SerializeField]
    private int _gameOverCounter;

    [TitleGroup("Universal Windows Platform Info")]
    [SerializeField]
    private string _uwpMicrosoftAdBannerAdUnitId;

    [SerializeField]
    private string _uwpMicrosoftAdBannerApplicationId;

    [TitleGroup("Store Page Info")]
    [SerializeField]
    private Sprite _defaultIconRoundedSprite;

    [SerializeField]
    private string _androidURL;

    [SerializeField]
    private string _iOSURL;

    [TitleGroup("General Game Info")]
    [SerializeField]
    private TargetFrameRateType _targetFrameRate = TargetFrameRateType.SixtyFramesPerSecond;

    [SerializeField]
    private bool _multiTouchEnabled = true;

    /// <summary>
    /// Set when a shake starts and cleared by DoneShaking when the tween completes, so only one
    /// shake runs at a time.
    /// </summary>
    private bool _shakingCamera;

    public enum TargetFrameRateType
    {
        Uncapped,
        ThirtyFramesPerSecond,
        SixtyFramesPerSecond,
    }

    // Unity Specific Methods
    private void Awake()
    {
        // Singleton will be destroyed on game restart if this fails
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }

        else if (this != Instance)
        {
            Destroy(gameObject);
            return;
        }
    }

    // Use this for initialization
    private void Start()
    {
        // These views are looked up once, here. AddCoin, RemoveCoin, SetCoin and SetScore depend
        // on them being found.
        _uiViewCoin = FindObjectOfType<UIViewCoin>();
        _uiViewScore = FindObjectOfType<UIViewScore>();

        // Thirty uses vSyncCount 2, which waits for every second vertical blank. Sixty turns vSync
        // off so that targetFrameRate governs. Uncapped changes neither setting.
        if (_targetFrameRate == TargetFrameRateType.ThirtyFramesPerSecond)
        {
            Application.targetFrameRate = 30;
            QualitySettings.vSyncCount = 2;
        }

        else if (_targetFrameRate == TargetFrameRateType.SixtyFramesPerSecond)
        {
            Application.targetFrameRate = 60;
            QualitySettings.vSyncCount = 0;
        }

        Input.multiTouchEnabled = _multiTouchEnabled;
    }

    // Public Methods
    public void IncrementGamePlayCounter()
    {
        _gamePlayCounter += 1;
    }

    public void IncrementGameOverCounter()
    {
        _gameOverCounter += 1;
    }

    public void PauseGame()
    {
        // A timeScale of 0 stops scaled time and tweens that use it, but Update still runs every
        // frame.
        Time.timeScale = 0f;
    }

    public void ResumeGame()
    {
        Time.timeScale = 1f;
    }

    public void Vibrate()
    {
        if (SaveGameController.Instance.SaveGameData.VibrateEnabled == true)
        {
            Handheld.Vibrate();
        }
    }

    public void ShakeCamera(float duration, float strength, int vibrato, float randomness)
    {
        if (_shakingCamera)
        {
            return;
        }

        _shakingCamera = true;

        // The final true argument fades the shake out. OnComplete clears the guard flag so the
        // next shake is allowed.
        Camera.main.DOShakePosition(duration, strength, vibrato, randomness, true).OnComplete(DoneShaking);
    }

    public void RateGame()
    {
        AudioController.Instance.PlaySoundEffect(AudioController.SoundEffectType.ButtonClick);
        UnityAnalyticsController.Instance.TriggerEvent("UIButtonRateGame");

        // The Windows editor and every UWP player open the Android store URL. Platforms not listed
        // open nothing.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL(AndroidURL);
        }

        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // The appended text starts with '&', so IOSURL must already contain a query string.
            Application.OpenURL(IOSURL + "&action=write-review");
        }

        else if (Application.platform == RuntimePlatform.WSAPlayerX64 || Application.platform == RuntimePlatform.WSAPlayerARM || Application.platform == RuntimePlatform.WSAPlayerX86)
        {
            Application.OpenURL(AndroidURL);
        }
    }

    public bool CheckInternetAvailability()
    {
        // Any reachability other than NotReachable counts as available; this reports the network
        // type, not a confirmed connection.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            return false;
        }

        else
        {
            return true;
        }
    }

    public void SetDefaultIcon(Sprite defaultIconSprite)
    {
        _defaultIconRoundedSprite = defaultIconSprite;
    }

    public void CheckGameControllerBeforePublish()
    {
        // Each check only logs an error and does not stop a build. All five checks run, so every
        // missing field is reported at once.
        if (_defaultIconRoundedSprite == null)
        {
            Debug.LogError("Build Error - Default Icon Rounded not setup properly (_Art/DefaultIcon/DefaultIconRounded.png file path required).\nWill fail publish build.");
        }

        if (StringExtension.IsNullOrEmpty(_uwpMicrosoftAdBannerAdUnitId))
        {
            Debug.LogError("Build Error - UWP Microsoft Advertising Banner Ad Unit ID not setup properly.\nWill fail UWP publish build.");
        }

        if (StringExtension.IsNullOrEmpty(_uwpMicrosoftAdBannerApplicationId))
        {
            Debug.LogError("Build Error - UWP Microsoft Advertising Banner Application ID not setup properly.\nWill fail UWP publish build.");
        }

        if (StringExtension.IsNullOrEmpty(_androidURL))
        {
            Debug.LogError("Build Error - Android store page URL not setup properly.\nWill fail android publish build.");
        }

        if (StringExtension.IsNullOrEmpty(_iOSURL))
        {
            Debug.LogError("Build Error - iOS store page URL not setup properly.\nWill fail iOS publish build.");
        }
    }

    public string NumberToStringCommaNumber(int number)
    {
        // The n0 format adds group separators and no decimals, using the current culture; for
        // example, 1234567 becomes "1,234,567" under an English culture.
        return string.Format("{0:n0}", number);
    }

    public void AddCoin(int amount, float duration)
    {
        // The amount is added without clamping, saved, and then the coin text updates over the
        // given duration.
        SaveGameController.Instance.SaveGameData.Coin += amount;
        SaveGameController.Instance.SaveGame();

        _uiViewCoin.UpdateCoinText(duration);
    }

    public void RemoveCoin(int amount, float duration)
    {
        SaveGameController.Instance.SaveGameData.Coin -= amount;

        // The coin total is floored at zero. With 5 coins, removing 8 gives -3, which is stored as
        // 0.
        if (SaveGameController.Instance.SaveGameData.Coin < 0)
        {
            SaveGameController.Instance.SaveGameData.Coin = 0;
        }

        SaveGameController.Instance.SaveGame();

        _uiViewCoin.UpdateCoinText(duration);
    }

    public void SetCoin(int amount, float duration)
    {
        SaveGameController.Instance.SaveGameData.Coin = amount;

        if (SaveGameController.Instance.SaveGameData.Coin < 0)
        {
            SaveGameController.Instance.SaveGameData.Coin = 0;
        }

        SaveGameController.Instance.SaveGame();

        _uiViewCoin.UpdateCoinText(duration);
    }

    public void SetScore(int amount, float duration)
    {
        // The score is floored at zero like coins, but it is not saved here.
        SaveGameController.Instance.SaveGameData.Score = amount;

        if (SaveGameController.Instance.SaveGameData.Score < 0)
        {
            SaveGameController.Instance.SaveGameData.Score = 0;
        }

        _uiViewScore.UpdateScoreText(duration);
    }

    // Private Methods
    private void DoneShaking()
    {
        _shakingCamera = false;
    }
}
