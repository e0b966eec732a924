using UnityEngine;

/// <summary>
/// Serializable so Odin can store it as a dictionary value.
/// </summary>
[System.Serializable]
public class ShopItemData
{
    public Sprite Sprite;
}
