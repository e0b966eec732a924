using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

/// <summary>
/// Odin's base class lets Unity store this Dictionary.
/// </summary>
public class MissionAsset : SerializedScriptableObject
{
    public Dictionary<MissionController.MissionType, MissionData> MissionDictionary;
}
