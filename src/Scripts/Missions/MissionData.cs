/*
 * Serializable settings for one mission: a counter that is read-only in the inspector, a target
 * from 1 to 999, a reward kind and a coin amount shown only for coin rewards.
 */
using Sirenix.OdinInspector;
using UnityEngine;


[System.Serializable]
public class MissionData
{
    public enum MissionRewardType { Coin, Item }

    [ReadOnly]
    public int CurrentCounter;
    [Range(1, 999)]
    public int MaxCounter;
    public MissionRewardType RewardType;
    [ShowIf("RewardType", MissionRewardType.Coin)]
    public int RewardAmount;
    public string Content = string.Empty;
}
