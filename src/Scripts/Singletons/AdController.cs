using AdNetwork;
using UnityEngine;

[DisallowMultipleComponent]
public class AdController : MonoBehaviour
{
    // Public Properties
    public int AdmobRewardBasedVideoRewardAmount => _admobRewardBasedVideoRewardAmount;

    // Unity References
    public static AdController Instance;

    [SerializeField]
    private int _admobRewardBasedVideoRewardAmount;

    public enum RewardBasedVideoAdType
    {
        Item,
        GameContinue,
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

    // Public Methods
    public void DisplayBanner()
    {
        if (SaveGameController.Instance.SaveGameData.AdsEnabled)
        {
            AdClient.ShowBanner();
        }
    }

    public void HideBanner()
    {
        AdClient.HideBanner();
    }

    public void DisplayInterstitial()
    {
        // Interstitials show only when ads are enabled and AdDelayCounter is exactly 0.
        if (SaveGameController.Instance.SaveGameData.AdsEnabled && SaveGameController.Instance.SaveGameData.AdDelayCounter == 0)
        {
            AdClient.ShowInterstitial();
        }
    }

    public bool IsRewardBasedVideoAdLoaded()
    {
        return AdClient.RewardedVideoLoaded;
    }

    public void CheckInternetConnectionAndRequest()
    {
        if (GameController.Instance.CheckInternetAvailability())
        {
            AdClient.Request();
        }
    }

    public void DisplayRewardBasedVideo(RewardBasedVideoAdType rewardBasedVideoAdType)
    {
        if (!IsRewardBasedVideoAdLoaded())
        {
            // With no loaded video, the UI is told and nothing is shown.
            FindObjectOfType<UIInfo>().FailedToLoadRewardBasedVideoAd();
            return;
        }

        // The callback captures the type so the reward matches the request.
        AdClient.ShowRewardedVideo(() => RewardBasedVideoWatched(rewardBasedVideoAdType));
    }

    // Private Methods
    private void RewardBasedVideoWatched(RewardBasedVideoAdType rewardBasedVideoAdType)
    {
        if (rewardBasedVideoAdType == RewardBasedVideoAdType.Item)
        {
            // Item grants the configured amount, animating the coin text over 0.2 s.
            GameController.Instance.AddCoin(_admobRewardBasedVideoRewardAmount, 0.2f);
        }

        else
        {
            // Any type other than Item is treated as a game continue.
            FindObjectOfType<UIController>().UIHide();
            FindObjectOfType<UIGameContinue>().GameContinue();
        }
    }
}
