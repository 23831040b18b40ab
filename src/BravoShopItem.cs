using UnityEngine;

/// <summary>
/// One product of the store: its ids in each store, its name in the game and what kind of purchase it
/// is (coins, special offer, new-offer bundle, subscription), which decides how it is granted.
/// </summary>
public class BravoShopItem : MonoBehaviour
{
	public enum ShopItemStore
	{
		GOOGLE,
		ITUNES
	}

	public string inGameItemName;
	public string premiumAndroidProductId;
	public string premiumIosProductId;
	public bool hasUniqueId = true;
	public bool consumable = true;
	public bool isSubcription;
	public bool isOffer;
	public bool isHardCoinsPayment;
	public bool isNewOffer;

	public delegate void StatusChange(bool _canBePurchased);
	public event StatusChange OnStatusChangeEvent;

	public string GetProductId(ShopItemStore _store)
	{
		return _store == ShopItemStore.GOOGLE ? premiumAndroidProductId : premiumIosProductId;
	}

	public void Buy()
	{
		ShopManager.Instance.BuyProduct(GetProductId(ShopManager.Instance.GetStorePlatform()), inGameItemName);
	}

	/// <summary>
	/// The store must sell the product; a product that is not consumed can be bought once.
	/// </summary>
	public bool CanBePurchased()
	{
		UnityEngine.Purchasing.Product product = ShopManager.Instance.GetShopInfoProductById(GetProductId(ShopManager.Instance.GetStorePlatform()));
		return product != null && product.availableToPurchase && (consumable || !IsPurchased());
	}

	public bool IsPurchased()
	{
		return GameFSM.gameData.purchases.Contains(inGameItemName);
	}
}
