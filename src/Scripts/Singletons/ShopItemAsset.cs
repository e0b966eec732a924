using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

/// <summary>
/// Derives from Odin's type so the Dictionary gets serialized.
/// </summary>
public class ShopItemAsset : SerializedScriptableObject
{
    public Dictionary<UIShop.ShopItemType, ShopItemData> ShopItemDictionary;
}
