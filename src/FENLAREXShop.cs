/*
 * Specializes the base shop window with a backdrop button that fades in on Open and fades out on
 * Close. Both the backdrop and the close button close the window, through handlers wired in
 * Initialize. SetRewards gives each hard-coin pack a fixed coin quantity. Verified, unknown and
 * not-verified purchases all go through DoPurchase, which grants coins, records and logs the
 * purchase, then saves. A purchase flagged as fake is only logged.
 */
using UnityEngine;
using UnityEngine.UI;
using GameSparks.Core;
using System.Collections.Generic;
using DG.Tweening;

/// <summary>
/// FENLAREX shop.
/// </summary>
public class FENLAREXShop:BravoShop {

	public RebornButton fadeBtn;
	public RebornButton closeBtn;
	public GameObject subscription;

	/// <summary>
	/// The instance.
	/// </summary>
	static FENLAREXShop instance;
	
	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <value>The instance.</value>
	public static FENLAREXShop Instance
	{
		// The first call searches the scene and caches the result. If no shop exists this returns
		// null, and later calls search again.
		get
		{
			// Find the instance
			if(instance == null)
			{
				// Search for it
				instance = GameObject.FindObjectOfType(typeof(FENLAREXShop)) as FENLAREXShop;
			}
			
			// Return it
			return instance;
		}
	}
	
	/// <summary>
	/// Base Initialize function.
	/// </summary>
	public override void Initialize ()
	{
		base.Initialize ();

		// Returning here when initialized is already true keeps the handlers from being subscribed
		// twice, which would run Close twice per click.
		if (initialized)
			return;

		fadeBtn.gameObject.SetActive(false);
		fadeBtn.OnClickEvent += Close;
		closeBtn.OnClickEvent += Close;

		// The backdrop starts fully transparent so Open's half-second fade runs from 0 to 1.
		fadeBtn.GetComponent<Image>().Alpha(0.0f);

	}
	
	/// <summary>
	/// Open the window.
	/// </summary>
	public override void Open (string _menuWhereOpened, bool _auto, bool _showItems)
	{
		base.Open (_menuWhereOpened, _auto, _showItems);

		fadeBtn.gameObject.SetActive (true);
		fadeBtn.GetComponent<Image> ().DOFade (1.0f, 0.5f);

		EventTracker.Instance.UIInteraction("View", "Shop", "Window");

		subscription.gameObject.SetActive(GameFSM.Instance.GameVars.showSubscription);
	}
	
	/// <summary>
	/// Close the window.
	/// </summary>
	/// <param name="_target">Target.</param>
	public override void Close (GameObject _target)
	{
		base.Close (_target);

		// The backdrop is deactivated only in OnComplete, so it stays visible while it fades out.
		fadeBtn.GetComponent<Image>().DOFade(0.0f, 0.5f).OnComplete(()=>{
			fadeBtn.gameObject.SetActive(false);
		});
	}

	/// <summary>
	/// Sets the rewards.
	/// </summary>
	public override void SetRewards() {
		// Items whose name matches no case keep their existing reward quantity.
		foreach (BravoShopItem item in shopItems) {
			switch (item.inGameItemName) {
			case "hardCoinPack0":
				item.SetRewardQuantity (500);
				break;
			case "hardCoinPack1":
				item.SetRewardQuantity (1200);
				break;
			case "hardCoinPack2":
				item.SetRewardQuantity (2500);
				break;
			case "hardCoinPack3":
				item.SetRewardQuantity (6500);
				break;
			case "hardCoinPack4":
				item.SetRewardQuantity (14000);
				break;
			case "hardCoinPack5":
				item.SetRewardQuantity (25000);
				break;
			}
		}
	}

	/// <summary>
	/// Returns the first item whose in-game name equals _id, or null if none matches.
	/// </summary>
	public BravoShopItem GetItem(string _id){
		foreach (var item in shopItems) {
			if (item.inGameItemName == _id)
				return item;
		}
		return null;
	}

	public override void PurchaseSuccessful (string _productId, BravoShopItem.ShopItemStore _store){
		DoPurchase (_productId, _store, "Passed");
	}

	public override void PurchaseUnknown (string _productId, BravoShopItem.ShopItemStore _store){
		DoPurchase (_productId, _store, "Unknown");
	}

	public override void PurchaseNotVerified (string _productId, BravoShopItem.ShopItemStore _store){
		EventTracker.Instance.purchaseVerification ("NotVerified");	
		DoPurchase (_productId, _store, "NotVerified");
	}
		
	public override void PurchaseFake (){
		EventTracker.Instance.purchaseVerification ("Failed");
	}
	
	/// <summary>
	/// The item's RewardQuantity is both the amount granted and the amount reported to the event
	/// tracker.
	/// </summary>
	public void DoPurchase(string _productId, BravoShopItem.ShopItemStore _store, string _verificationMsg){
		BravoShopItem item = SearchItem (_productId, _store);
		FENLAREXResourcesManager.Instance.TryAdd(ResourceTypes.HARD_COIN, item.RewardQuantity, null, true);
		GameFSM.gameData.RegisterPurchase (item.inGameItemName);
		EventTracker.Instance.purchaseVerification (_verificationMsg);
		EventTracker.Instance.AddResource (ResourceTypes.HARD_COIN, item.RewardQuantity, EventTracker.ResourcesEventsTypes.Purchase, item.inGameItemName);
		// Saving comes last so the saved game already holds the new coins and the registered
		// purchase.
		SaveGameManager.Instance.SaveGameAndUpload ();
	}
}
