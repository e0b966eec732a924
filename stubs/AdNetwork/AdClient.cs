// Stands in for the mobile ad network: banners, interstitials and rewarded videos; no ad loads unless a test loads one.
using System;

namespace AdNetwork
{
    public static class AdClient
    {
        public static bool RewardedVideoLoaded { get; private set; }
        public static bool InterstitialLoaded { get; private set; }

        public static void ShowBanner()
        {
            Console.WriteLine("AdNetwork: banner shown");
        }

        public static void HideBanner()
        {
            Console.WriteLine("AdNetwork: banner hidden");
        }

        // The network fills no request: only a test loads an ad.
        public static void Request()
        {
            Console.WriteLine("AdNetwork: rewarded video " + (RewardedVideoLoaded ? "loaded" : "requested, no fill") + ", interstitial " + (InterstitialLoaded ? "loaded" : "requested, no fill"));
        }

        public static void ShowInterstitial()
        {
            Console.WriteLine(InterstitialLoaded ? "AdNetwork: interstitial shown" : "AdNetwork: no interstitial loaded");
            InterstitialLoaded = false;
        }

        // Watches a loaded rewarded video to the end, then reports the reward.
        public static void ShowRewardedVideo(Action onRewarded)
        {
            if (!RewardedVideoLoaded)
            {
                Console.WriteLine("AdNetwork: no rewarded video loaded");
                return;
            }

            RewardedVideoLoaded = false;
            Console.WriteLine("AdNetwork: rewarded video watched to the end");
            onRewarded();
        }

        public static void LoadAdForTest(bool rewardedVideo, bool interstitial)
        {
            RewardedVideoLoaded |= rewardedVideo;
            InterstitialLoaded |= interstitial;
        }

        public static void Reset()
        {
            RewardedVideoLoaded = false;
            InterstitialLoaded = false;
        }
    }
}
