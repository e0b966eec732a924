using System.Collections.Generic;
using UnityEngine;

public class MissionAsset : ScriptableObject
{
    public Dictionary<MissionController.MissionType, MissionData> MissionDictionary;
}
