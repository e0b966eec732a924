using UnityEngine;

/// <summary>
/// Plain sprite fields need no Odin; ordinary ScriptableObject serialization stores them.
/// </summary>
public class SpriteAsset : ScriptableObject
{
    public Sprite BarberIconSprite;
    public Sprite CafeIconSprite;
    public Sprite DrugStoreIconSprite;
    public Sprite GymIconSprite;
    public Sprite MallIconSprite;
    public Sprite RepairShopIconSprite;
}
