using System.Collections.Generic;
using UnityEngine;

public class ShopItemAsset : ScriptableObject
{
    public Dictionary<UIShop.ShopItemType, ShopItemData> ShopItemDictionary;
}
