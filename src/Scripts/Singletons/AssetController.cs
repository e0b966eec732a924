using UnityEngine;

/// <summary>
/// A negative order runs Awake before default-order scripts, so assets are loaded before those read
/// them.
/// </summary>
[DefaultExecutionOrder(-90)]
[DisallowMultipleComponent]
public class AssetController : MonoBehaviour
{
    // Public Properties
    public MissionAsset MissionAsset => _missionAsset;
    public ShopItemAsset ShopItemAsset => _shopItemAsset;
    public SpriteAsset SpriteAsset => _spriteAsset;

    // Unity References
    public static AssetController Instance;

    private MissionAsset _missionAsset;
    private ShopItemAsset _shopItemAsset;
    private SpriteAsset _spriteAsset;

    // Unity Specific Methods
    private void Awake()
    {
        // Singleton will be destroyed on game restart if this fails
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this);
        }

        else if (this != Instance)
        {
            Destroy(gameObject);
            return;
        }

        // Paths are relative to a Resources folder; a missing asset leaves the property null.
        _missionAsset = Resources.Load<MissionAsset>("MissionAsset");
        _shopItemAsset = Resources.Load<ShopItemAsset>("ShopItemAsset");
        _spriteAsset = Resources.Load<SpriteAsset>("SpriteAsset");
    }
}
