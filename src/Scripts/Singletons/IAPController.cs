using Store;
using UnityEngine;

/// <summary>
/// Duplicates are destroyed so only one copy survives scene loads.
/// </summary>
[DisallowMultipleComponent]
public class IAPController : MonoBehaviour
{
    // Unity References
    public static IAPController Instance;

    private const string NoAdsProductId = "no_ads";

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
    }

    // Public Methods
    public void BuyNoAdsProduct()
    {
        // The purchase result arrives later through NoAdsProductPurchased, not as a return value.
        StoreClient.Purchase(NoAdsProductId, NoAdsProductPurchased);
    }

    // Private Methods
    private void NoAdsProductPurchased(bool paid)
    {
        if (paid)
        {
            // Only a paid result turns ads off; saving straight away keeps it across restarts.
            SaveGameController.Instance.SaveGameData.AdsEnabled = false;
            SaveGameController.Instance.SaveGame();
        }
    }
}
