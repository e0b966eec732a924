using System.Collections.Generic;

[System.Serializable]
public class SaveGameData
{
    public int Score;
    public int HighScore;
    public int Coin;
    public int AdDelayCounter;
    public int CurrentEquippedShopItem;
    public float AlphaModifier;
    public bool VibrateEnabled = true;
    public bool AdsEnabled = true;
    public List<UIMarketingController.CrossPromotionGameNameType> CrossPromotionGameNameIgnoreList = new List<UIMarketingController.CrossPromotionGameNameType>();
    /// <summary>
    /// One counter per MissionType; with 6 types the array has 6 slots.
    /// </summary>
    public int[] MissionClaimedCounterArray = new int[System.Enum.GetValues(typeof(MissionController.MissionType)).Length];
    public MissionController.MissionType CurrentMissionType;

    public void NewGameReset()
    {
        Score = 0;
    }

    public void ResetGame()
    {
        // Field initializers define the defaults, so a fresh instance supplies every reset value.
        // AdsEnabled is not copied, so a no-ads purchase survives a reset.
        SaveGameData newSaveGameData = new SaveGameData();

        Score = newSaveGameData.Score;
        HighScore = newSaveGameData.HighScore;
        Coin = newSaveGameData.Coin;
        AdDelayCounter = newSaveGameData.AdDelayCounter;
        CurrentEquippedShopItem = newSaveGameData.CurrentEquippedShopItem;
        AlphaModifier = newSaveGameData.AlphaModifier;
        VibrateEnabled = newSaveGameData.VibrateEnabled;
        CrossPromotionGameNameIgnoreList = newSaveGameData.CrossPromotionGameNameIgnoreList;
        MissionClaimedCounterArray = newSaveGameData.MissionClaimedCounterArray;
        CurrentMissionType = newSaveGameData.CurrentMissionType;

        // Counters live in the shared mission asset, so they are cleared there.
        foreach (MissionData missionData in AssetController.Instance.MissionAsset.MissionDictionary.Values)
        {
            missionData.CurrentCounter = 0;
        }
    }
}
