/*
 * Drives the menus through the host's text commands and checks navigation, missions, the coin
 * shop, reset, rewarded ads, store links, vibration, equipping and tamper detection. Many checks
 * read the save file itself to prove a change reached disk, not just memory. Restart launches the
 * scene again on the same folder, so a test can see what survives a new launch. A panel counts as
 * on screen when its first child sits at anchored position zero; the RemoveAds panel is tested on
 * itself.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AdNetwork;
using Store;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using MissionType = MissionController.MissionType;
using UIType = UIController.UIType;

public class MenuTests : GameTest
{
    /// <summary>
    /// The file's first line is JSON. Editing that JSON, or dropping the second line, makes the
    /// next launch report Hacked.
    /// </summary>
    private string SavePath => Path.Combine(SaveFolder, "SaveGame.json");

    // What the save file holds now.
    private SaveGameData Saved => JsonUtility.FromJson<SaveGameData>(File.ReadAllLines(SavePath)[0]);

    /// <summary>
    /// The mission counters live on these shared asset objects, so setting them changes the
    /// progress shown.
    /// </summary>
    private static Dictionary<MissionType, MissionData> Missions => AssetController.Instance.MissionAsset.MissionDictionary;

    private static string CoinText => ((TMP_Text)Get(Find<UIViewCoin>(), "_coinText")).text;

    // A new launch of the scene on the same save folder.
    private string Restart(RuntimePlatform platform = RuntimePlatform.WindowsEditor)
    {
        // Unlike the test constructor, this keeps the folder and leaves the ad and store clients
        // as they are, so saved state carries over.
        PlayerLoop.Reset();
        Application.persistentDataPath = SaveFolder;
        return Start(platform);
    }

    private static bool OnScreen(string name)
    {
        GameObject gameObject = GameScene.Named(name);
        // Returns false when no object has that name.
        return gameObject != null && gameObject.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition == Vector2.zero;
    }

    private static bool Shows(int mission, string field)
    {
        return ((GameObject)Get(GameScene.Named("Mission" + mission).GetComponent<Mission>(), field)).activeSelf;
    }

    private static bool RemoveAdsShown()
    {
        GameObject removeAds = GameScene.Named("RemoveAds");
        return removeAds != null && removeAds.GetComponent<RectTransform>().anchoredPosition == Vector2.zero;
    }

    /// <summary>
    /// Splitting on the text gives one more piece than there are matches. For example, two
    /// Handheld.Vibrate lines give 3 pieces, which counts as 2.
    /// </summary>
    private int Count(string line) => Log.ToString().Split(line).Length - 1;

    [Fact]
    public void MenusOpenAndEscapeOrHideGoesBack()
    {
        Start();
        string[] back = { "key Escape", "click UIController UIHide" };
        UIType[] menus = { UIType.Options, UIType.Credits, UIType.Shop, UIType.Mission };
        for (int i = 0; i < menus.Length; i++)
        {
            Run("click UIController UI" + menus[i], "wait 0.2");
            Assert.Equal(menus[i], ActiveUI);
            Assert.True(OnScreen("UI" + menus[i]));
            // Even indexes go back with Escape and odd ones with the hide button, so both paths
            // are tested.
            Run(back[i % 2], "wait 0.2");
            Assert.Equal(UIType.MainMenu, ActiveUI);
            Assert.False(OnScreen("UI" + menus[i]));
            Assert.True(OnScreen("UIMainMenu"));
        }
        Run("click UIController UIShop", "click UIController UIIAPShop", "wait 0.2");
        Assert.Equal(UIType.IAPShop, ActiveUI);
        Assert.True(OnScreen("UIIAPShop"));
        // Escape from the IAP shop returns to the shop it was opened from, not to the main menu.
        Run("key Escape");
        Assert.Equal(UIType.Shop, ActiveUI);
    }

    [Theory]
    [InlineData(RuntimePlatform.WindowsEditor, false)]
    [InlineData(RuntimePlatform.Android, true)]
    public void EscapeOnTheMainMenuAsksToExitAndYesQuitsOutsideTheEditor(RuntimePlatform platform, bool quits)
    {
        Start(platform);
        Assert.Contains("TitleText: Exit Game", Run("key Escape"));
        Assert.Equal(UIType.Confirm, ActiveUI);
        Run("key Escape");
        Assert.Equal(UIType.MainMenu, ActiveUI);
        Assert.False(Application.QuitRequested);
        Run("key Escape", "click UIConfirm Yes");
        Assert.Equal(quits, Application.QuitRequested);
    }

    [Fact]
    public void MissionsShowTheirStateAndOnlyACompleteOneIsClaimed()
    {
        Start();
        Save.CurrentMissionType = MissionType.Third;
        Save.MissionClaimedCounterArray[0] = 1;
        foreach (KeyValuePair<MissionType, MissionData> mission in Missions)
        {
            // Every mission is full except the current Third one. Mission0 is already claimed,
            // Mission1 is claimable, Mission2 is in progress, and Mission3 and Mission4 are
            // locked.
            mission.Value.CurrentCounter = mission.Key == MissionType.Third ? 1 : mission.Value.MaxCounter;
        }
        Run("click UIController UIMission", "wait 0.3");
        Assert.True(Shows(0, "_claimedTextGameObject") && !Shows(0, "_rewardContainerGameObject"));
        Assert.True(Shows(1, "_tapToClaimTextGameObject") && !Shows(1, "_claimedTextGameObject"));
        Assert.False(Shows(2, "_tapToClaimTextGameObject") || Shows(2, "_claimedTextGameObject") || Shows(2, "_lockedBackgroundGameObject"));
        Assert.True(Shows(3, "_lockedBackgroundGameObject") && Shows(3, "_lockedInfoTextGameObject"));
        Assert.True(Shows(4, "_lockedBackgroundGameObject") && Shows(4, "_lockedImageGameObject"));

        Run("click Mission3 ClaimReward", "click Mission2 ClaimReward", "wait 0.3");
        // Claiming an incomplete mission only enlarges its text and pays nothing; claiming a
        // locked one pays nothing either.
        Assert.True(((TMP_Text)Get(GameScene.Named("Mission2").GetComponent<Mission>(), "_incompleteText")).transform.localScale.x > 1.01f);
        Assert.Equal(0, Save.Coin);

        Run("click Mission1 ClaimReward", "key Escape");
        // The save holds 100 at once, but the shown coins count up and reach 100 within a second.
        Assert.InRange(int.Parse(CoinText), 0, 99);
        Assert.Equal(UIType.Mission, ActiveUI);
        Assert.Equal(100, Saved.Coin);
        Assert.Equal(1, Saved.MissionClaimedCounterArray[1]);
        Run("wait 1");
        Assert.Equal("100", CoinText);
        Assert.True(Shows(1, "_claimedTextGameObject") && !Shows(1, "_tapToClaimTextGameObject"));
        Run("key Escape");
        Assert.Equal(UIType.MainMenu, ActiveUI);
    }

    [Fact]
    public void CoinShopItemsTakeTheirPriceAndFailWithTooFewCoins()
    {
        Start();
        Save.Coin = 300;
        Run("click UIController UIShop", "click UIController UIIAPShop", "click UIIAPShop BuySecondExampleItem");
        // From 300 coins the second item leaves 100, so it costs 200; the first item then costs
        // the last 100.
        Assert.Equal(100, Saved.Coin);
        Run("click UIIAPShop BuyFirstExampleItem");
        Assert.Equal(0, Saved.Coin);
        // A purchase with 0 coins opens an Info screen, changes no coins, and Escape returns to
        // the IAP shop.
        Assert.Contains("The purchase failed, not enough coins!", Run("click UIIAPShop BuyFirstExampleItem"));
        Assert.Equal(UIType.Info, ActiveUI);
        Assert.Equal(0, Save.Coin);
        Run("key Escape");
        Assert.Equal(UIType.IAPShop, ActiveUI);
    }

    [Fact]
    public void ResetGameFromOptionsZeroesTheProgressAndGoesBackToTheMenu()
    {
        Start();
        Save.Score = 40;
        Save.Coin = 300;
        Save.CurrentMissionType = MissionType.Second;
        Save.MissionClaimedCounterArray[0] = 1;
        Missions[MissionType.First].CurrentCounter = 5;
        Run("click UIController UIOptions", "click UIConfirm ResetGame");
        Assert.Equal(UIType.Confirm, ActiveUI);
        Run("click UIConfirm Yes", "wait 0.5");
        Assert.Equal(UIType.MainMenu, ActiveUI);
        SaveGameData saved = Saved;
        // Reset writes zero score, zero coins, the first mission and no claims to disk, and clears
        // the mission counters.
        Assert.Equal((0, 0, MissionType.First, 0), (saved.Score, saved.Coin, saved.CurrentMissionType, saved.MissionClaimedCounterArray.Sum()));
        Assert.Equal(0, Missions[MissionType.First].CurrentCounter);
        Assert.Equal("0", CoinText);
    }

    [Theory]
    [InlineData(RuntimePlatform.WindowsEditor, false, 50)]
    [InlineData(RuntimePlatform.Android, false, 0)]
    [InlineData(RuntimePlatform.Android, true, 50)]
    public void RewardVideoItemGivesItsCoinsOnlyWhenAnAdIsWatched(RuntimePlatform platform, bool adLoaded, int coins)
    {
        Start(platform);
        // Rows: the editor grants the 50 coins without an ad, while Android grants them only when
        // an ad is loaded and otherwise shows the failure screen.
        AdClient.LoadAdForTest(adLoaded, false);
        string screen = Run("click UIConfirm RewardBasedVideoAdItem", "click UIConfirm Yes", "wait 0.5");
        Assert.Equal(coins, Save.Coin);
        Assert.Equal(coins == 0, screen.Contains("TitleText: Failed to Load Video Ad"));
        Assert.Equal(coins == 0 ? UIType.Info : UIType.MainMenu, ActiveUI);
    }

    [Fact]
    public void CrossPromotionClickOpensItsStoreAndIsNotOfferedAgain()
    {
        Start();
        // The chosen game is read before the click. Afterwards its page is opened, the panel is
        // destroyed, and the name goes on the saved ignore list, so a relaunch no longer offers
        // it.
        object game = Get(Find<UIMarketingController>(), "_selectedCrossPromotionGameName");
        Run("click UIMarketingController CrossPromotionClicked");
        Assert.Contains("Application.OpenURL: https://store.example/apps/" + game, Log.ToString());
        Assert.Null(GameScene.Named("CrossPromotion"));
        Assert.Contains(game, Saved.CrossPromotionGameNameIgnoreList.Cast<object>());
        Restart();
        Assert.DoesNotContain(game, ((IEnumerable<UIMarketingController.CrossPromotionGameNameType>)Get(Find<UIMarketingController>(), "_crossPromotionGameNameAvailableList")).Cast<object>());
    }

    [Fact]
    public void RemoveAdsAsksTheStoreAndOnlyAPaidPurchaseTurnsAdsOff()
    {
        Start();
        // By 0.6 s the RemoveAds panel is expected to be in place.
        Run("wait 0.6");
        Assert.True(RemoveAdsShown());
        Run("click UIMarketingController RemoveAdsClicked");
        Assert.Contains("Store: purchase of no_ads not paid", Log.ToString());
        Assert.True(Save.AdsEnabled);
        // The first purchase goes unpaid and leaves ads on. This makes the next one paid, which
        // turns ads off on disk and hides the panel after a relaunch.
        StoreClient.PayNextPurchaseForTest();
        Run("click UIMarketingController RemoveAdsClicked");
        Assert.False(Saved.AdsEnabled);
        Restart();
        Run("wait 0.6");
        Assert.False(RemoveAdsShown());
    }

    [Fact]
    public void RemoveAdsIsNotShownOffline()
    {
        // Reachability must be set before Start, because the launch decides whether to show the
        // panel.
        Application.internetReachability = NetworkReachability.NotReachable;
        Start();
        Run("wait 0.6");
        Assert.False(RemoveAdsShown());
    }

    [Theory]
    [InlineData(RuntimePlatform.WindowsEditor, "https://store.example/developer/studio-games", "https://store.example/apps/cab-rush")]
    [InlineData(RuntimePlatform.Android, "https://store.example/developer/studio-games", "https://store.example/apps/cab-rush")]
    [InlineData(RuntimePlatform.IPhonePlayer, "https://apps.example/developer/studio-games", "https://store.example/ios/cab-rush&action=write-review")]
    public void CreditsAndRateLinksOpenThePlatformsUrl(RuntimePlatform platform, string studioUrl, string rateUrl)
    {
        Start(platform);
        Run("click UIController UICredits", "click UICredits IxdetroGames", "click GameController RateGame");
        // The trailing newline makes each match a whole logged URL, not just a prefix.
        Assert.Contains("Application.OpenURL: " + studioUrl + "\n", Log.ToString());
        Assert.Contains("Application.OpenURL: " + rateUrl + "\n", Log.ToString());
    }

    [Fact]
    public void VibrateOptionIsSavedAndGatesVibration()
    {
        Start();
        Assert.Contains("VibrateText: VIBRATE: ON", Run("click UIController UIOptions", "click GameController Vibrate"));
        // Vibration fires once with the option on; after switching it off the count stays at 1,
        // and after switching it back on it reaches 2.
        Assert.Equal(1, Count("Handheld.Vibrate"));
        Assert.Contains("VibrateText: VIBRATE: OFF", Run("click UIOptions ToggleVibrate", "click GameController Vibrate"));
        Assert.False(Saved.VibrateEnabled);
        Assert.Equal(1, Count("Handheld.Vibrate"));
        Run("click UIOptions ToggleVibrate", "click GameController Vibrate");
        Assert.True(Saved.VibrateEnabled);
        Assert.Equal(2, Count("Handheld.Vibrate"));
    }

    [Fact]
    public void EquippingACarChangesTheCabsSpriteAndIsSaved()
    {
        Start();
        Run("click UIController UIShop", "click UIShop EquipShopItem 2");
        // Equipping item 2 gives the cab the Pink Cab sprite and saves the index.
        Assert.Equal("Pink Cab", Find<PlayerController>().GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(2, Saved.CurrentEquippedShopItem);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void HandEditedSaveShowsHackedAtLaunchAndLocksTheInfo(bool dropHash)
    {
        Start();
        SaveGameController.Instance.SaveGame();
        string[] lines = File.ReadAllLines(SavePath);
        // The save was just written with 0 coins, so "Coin":0 is present. One row drops the second
        // line; the other changes the coins but keeps it.
        File.WriteAllText(SavePath, dropHash ? lines[0] : lines[0].Replace("\"Coin\":0", "\"Coin\":9999") + "\n" + lines[1]);
        Assert.Contains("TitleText: Hacked", Restart());
        Assert.Equal(UIType.Info, ActiveUI);
        // On Hacked the Info screen's OK button is disabled and Escape cannot close it, so play
        // cannot go on.
        Assert.False(((Button)Get(Find<UIInfo>(), "_okButton")).interactable);
        Run("key Escape");
        Assert.Equal(UIType.Info, ActiveUI);
    }

    [Fact]
    public void UntouchedSaveLoadsItsValuesAfterARestart()
    {
        Start();
        Save.Coin = 123;
        Save.CurrentMissionType = MissionType.Second;
        Run("click UIController UIShop", "click UIShop EquipShopItem 1");
        Assert.Contains("CoinText: 123", Restart());
        Assert.False(SaveGameController.Instance.Hacked);
        Assert.Equal(UIType.MainMenu, ActiveUI);
        Assert.Equal((123, 1, MissionType.Second), (Save.Coin, Save.CurrentEquippedShopItem, Save.CurrentMissionType));
        // The relaunch also brings back the first mission's counter at 5.
        Assert.Equal(5, Missions[MissionType.First].CurrentCounter);
    }

    [Fact]
    public void OverlaysReturnToTheScreenUnderThemAndEscapeIsIgnoredWhereTheBackgroundIgnoresIt()
    {
        Start();
        Run("click UIController UIOptions", "click UIConfirm ResetGame", "key Escape");
        // Escape on the reset confirm returns to Options, the screen under it.
        Assert.Equal(UIType.Options, ActiveUI);
        Run("click UIController UIHide", "click UIController UICredits", "click UIController UIRateGame", "key Escape");
        // The rating overlay on top of Credits ignores Escape, and hide returns to Credits.
        Assert.Equal(UIType.RateGame, ActiveUI);
        Run("click UIController UIHide");
        Assert.Equal(UIType.Credits, ActiveUI);
        Run("click UIController UIHide");
        // After every overlay is closed, only MainMenu and Display are left on the stack.
        Assert.Equal(new[] { UIType.MainMenu, UIType.Display }, Find<UIController>().UIStack.ToArray());
    }

    [Fact]
    public void EscapeIsIgnoredOnIPhone()
    {
        Start(RuntimePlatform.IPhonePlayer);
        Run("click UIController UIOptions", "key Escape");
        // On iPhone, Escape leaves Options open.
        Assert.Equal(UIType.Options, ActiveUI);
    }
}
