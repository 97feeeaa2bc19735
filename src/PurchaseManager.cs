/*
 * Starts Unity IAP from Start with this object as its store listener, and keeps the controller
 * passed to OnInitialized. BuyNonConsumable only logs and returns until that controller has
 * arrived. When a purchase is paid, ProcessPurchase walks GameManager's shop items and, for each
 * one whose purchaseID equals the product id, adds its character to DataService's save data and
 * selects it. A failed purchase is only logged.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Buys the shop's characters through the store. A paid purchase unlocks and selects the character of
/// the ShopItem with that purchaseID.
/// </summary>
public class PurchaseManager : MonoBehaviour, IStoreListener
{
    public static PurchaseManager Instance;

    private IStoreController _controller;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        UnityPurchasing.Initialize(this);
    }

    public void BuyNonConsumable(string productId)
    {
        if (_controller == null)
        {
            Debug.Log("BuyNonConsumable FAIL. Store not initialized.");
            return;
        }
        _controller.InitiatePurchase(productId);
    }

    public void OnInitialized(IStoreController controller)
    {
        _controller = controller;
    }

    public void ProcessPurchase(Product product)
    {
        foreach (ShopItem item in GameManager.Instance.shopItems)
        {
            if (item.purchaseID == product.id)
            {
                SaveData data = DataService.Instance.SaveData;
                // A second purchase of the same product leaves the character list without a
                // duplicate entry.
                if (!data.characters.Contains(item.character))
                {
                    data.characters.Add(item.character);
                }
                GameManager.Instance.SelectCharacter(item.character, true);
            }
        }
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: Product '{0}', reason: {1}", product.id, reason));
    }
}
