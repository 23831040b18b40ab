/*
 * Wraps Unity IAP as an abstract scene singleton that registers the configured shop items as store
 * products, starts purchases and restores, and turns store callbacks into granted items. Init
 * starts initialization once per process, because the store controller and extension provider are
 * static and only OnInitialized sets them; until then purchases, restores and product lookups do
 * nothing or return null. BuyProduct records the in-game name and sets PendingTransactions, and
 * ProcessPurchase later uses both to pick the item and to decide whether to validate locally and
 * on the server before granting. Items are granted through the abstract Do...PurchaseActions
 * members that subclasses implement, chosen by the item's flags, and listeners then get success or
 * failure events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.Purchasing;
using BazaarManager;
using UnityEngine.Purchasing.Security;

public abstract class ShopManager : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// ApplyRegularPurchase and ApplySubscriptionPurchase always pass true for _isValid, together
	/// with the receipt, signature, transaction id and the validation response that let the grant
	/// through.
	/// </summary>
	public delegate void PurchaseCorrect(BravoShopItem _item, bool _isValid, string _receipt, string _signature, string _transactionId, InAppValidator.ValidationResponses response);
	public event PurchaseCorrect OnGHPurchaseSuccesfull;
	public event Action<Product, string> OnGHPurchaseFailed;
	public event Action<string, bool> OnShopOpenRequest;

	public List<BravoShopItem> ShopItems;
	public MerchantRewardGenerator rewardGenerator;

	public bool debugInfo = false;

	private const string RECEIPT_ERROR = "Error extracting receipt from product";
	/// <summary>
	/// Static so the store connection lasts for the whole process; IsInitialized needs both this
	/// and the extension provider, which OnInitialized sets together.
	/// </summary>
	private static IStoreController unityStoreController;          // The Unity Purchasing system.
	private static IExtensionProvider unityStoreExtensionProvider; // The store-specific Purchasing subsystems.

	[SerializeField]
	private BazaarIABManager bazaarManager;

	private ConfigurationBuilder builder;

	/// <summary>
	/// True while an Apple restore runs; BuyProduct is ignored meanwhile, ProcessPurchase skips
	/// validation, and subscription grants receive it as isRestore.
	/// </summary>
	private bool PendingRestoration = false;
	/// <summary>
	/// Set by BuyProduct; when it is not empty, ProcessPurchase resolves the item with GetItem,
	/// which also matches this name for items without a unique id.
	/// </summary>
	private string currentProductInGameName;

	private InAppValidator m_inAppValidator;

	private bool m_skipServerValidation;

	public GenericMesageWindows purchaseInfoPanel;

	/// <summary>
	/// Set when a purchase actually starts and cleared by ApplyPurchase or PurchaseFailed; while
	/// true, further BuyProduct calls are ignored.
	/// </summary>
	public bool PendingTransactions { get; private set; }

	private static ShopManager instance;
	/// <summary>
	/// Lazily finds the first ShopManager in the loaded scenes and caches it; returns null if there
	/// is none, and looks it up again once the cached object is destroyed, because Unity's
	/// overloaded null check treats destroyed objects as null.
	/// </summary>
	public static ShopManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(ShopManager)) as ShopManager;
			}

			return instance;
		}
		private set
		{
			instance = value;
		}
	}

	public virtual void Init()
	{
		// Start the initialization of InApp purchases.
		// It is advised to do once, in the Init() method of as early a scene as possible 
		// in your game, so that Unity can initialize and process the products that you have specified.
		if (!IsInitialized())
		{
			if(unityStoreController == null)
			{
				// Initialize InApp Purchases with Unity 
				InitializePurchasing();
			}
		}
		
		// Get Components
		m_inAppValidator = GetComponent<InAppValidator>();

		// Keeps the manager alive across scene loads so store callbacks still reach it.
		DontDestroyOnLoad(this);

		if (purchaseInfoPanel != null)
		{
			// The serialized prefab reference is replaced by a live copy, and every later panel
			// call uses that copy.
			purchaseInfoPanel = Instantiate<GenericMesageWindows>(purchaseInfoPanel);
			purchaseInfoPanel.name = "PurchaseInfoWindow";
		}
	}

	// ==================================================
	//  Purchasing 
	// ==================================================

	protected void InitializePurchasing()
	{
		// If we have already connected to Purchasing ...
		if (IsInitialized())
		{
			// ... we are done here.
			return;
		}

		// Create a builder, first passing in a suite of Unity provided stores.
		builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		// Add Products
		InitilizeInAppPurchasables();

		// Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
		// and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
		UnityPurchasing.Initialize(this, builder);
	}

	private bool IsInitialized()
	{
		// Only say we are initialized if both the Purchasing references are set.
		return unityStoreController != null && unityStoreExtensionProvider != null;
	}

	/// <summary>
	/// Consumable items are registered under both their Google and iTunes ids when those are set,
	/// and subscriptions only under their iTunes id, so a subscription item that is not consumable
	/// gets no Google product.
	/// </summary>
	private void InitilizeInAppPurchasables()
	{
		if (ShopItems != null && ShopItems.Count > 0)
		{
			foreach (BravoShopItem item in ShopItems)
			{
				if (item.consumable)
				{
					if (!string.IsNullOrEmpty(item.GetProductId(BravoShopItem.ShopItemStore.GOOGLE)))
						builder.AddProduct(item.GetProductId(BravoShopItem.ShopItemStore.GOOGLE), ProductType.Consumable);

					if (!string.IsNullOrEmpty(item.GetProductId(BravoShopItem.ShopItemStore.ITUNES)))
						builder.AddProduct(item.GetProductId(BravoShopItem.ShopItemStore.ITUNES), ProductType.Consumable);
				}

				if (item.isSubcription && !string.IsNullOrEmpty(item.GetProductId(BravoShopItem.ShopItemStore.ITUNES)))
					builder.AddProduct(item.GetProductId(BravoShopItem.ShopItemStore.ITUNES), ProductType.Subscription);
			}
		}
	}

	public void ToggleSkipServerValidation(bool toggle)
	{
		m_skipServerValidation = toggle;
	}

	/// <summary>
	/// Compares only the item's premiumAndroidProductId, lowercasing both sides, so "Gems" equals
	/// "gems". Items with hasUniqueId match on the id alone; the others must also have
	/// inGameItemName equal to currentProductInGameName, which lets several items share one store
	/// id. Returns the first match or null.
	/// </summary>
	public BravoShopItem GetItem(string _id)
	{
		foreach (BravoShopItem item in ShopItems)
		{
			string currentProductId = string.Empty;
			currentProductId = item.premiumAndroidProductId;

			currentProductId = currentProductId.ToLower();
			string productId = _id.ToLower();

			if (item.hasUniqueId)
			{
				if (currentProductId == productId)
				{
					return item;
				}
			}
			else
			{
				if (currentProductId == productId && currentProductInGameName == item.inGameItemName)
				{
					return item;
				}
			}
		}

		return null;
	}


	/// <summary>
	/// Uses the same case-insensitive comparison as GetItem but ignores the in-game name, so among
	/// items sharing an id the first in list order wins.
	/// </summary>
	public BravoShopItem GetItemFromId(string _id)
	{
		foreach (BravoShopItem item in ShopItems)
		{
			string currentProductId = string.Empty;
			currentProductId = item.premiumAndroidProductId;

			currentProductId = currentProductId.ToLower();
			string productId = _id.ToLower();

			if (currentProductId == productId)
			{
				return item;
			}
		}

		return null;
	}

	public BravoShopItem GetSubscriptionItem()
	{
		// List.Find returns the first item flagged as a subscription, in list order, or null when
		// no item is flagged.
		BravoShopItem item = ShopItems.Find(x => { return x.isSubcription; });
		return item;
	}
	/// <summary>
	/// Exact, case-sensitive comparison against the id for the given store; returns the first match
	/// or null.
	/// </summary>
	public BravoShopItem SearchItem(string _id, BravoShopItem.ShopItemStore _storeType)
	{
		foreach (BravoShopItem item in ShopItems)
		{
			if (item.GetProductId(_storeType) == _id)
			{
				return item;
			}
		}

		return null;
	}

	public BravoShopItem.ShopItemStore GetStorePlatform()
	{
		// The ITUNES value is overwritten on the next line, so the method returns GOOGLE on every
		// platform.
		BravoShopItem.ShopItemStore platform = BravoShopItem.ShopItemStore.ITUNES;
			platform = BravoShopItem.ShopItemStore.GOOGLE;

		return platform;
	}

	/// <summary>
	/// Returns null for a null or empty id or before initialization; otherwise returns whatever the
	/// controller's product collection holds for that id.
	/// </summary>
	public Product GetShopInfoProductById(string productId)
	{
		Product product = null;
		if (!string.IsNullOrEmpty(productId))
		{
			if (IsInitialized())
			{
				// Look up the corresponding Product reference.
				product = unityStoreController.products.WithID(productId);
			}
		}

		return product;
	}

	/// <summary>
	/// The request is dropped without notice while another purchase or a restore is pending, before
	/// initialization, or when the store does not know the product or reports it unavailable; the
	/// outcome otherwise arrives later in ProcessPurchase or OnPurchaseFailed.
	/// </summary>
	public void BuyProduct(string productId, string _productInGameName)
	{
		GameFSM.Instance.ToggleSkipInitializationWhenReturningFromBackground(true);

		if (!PendingTransactions && !PendingRestoration)
		{
			// Only allow a real purchase attempt if we have already finished initializing InApps.
			if (IsInitialized())
			{
				currentProductInGameName = _productInGameName;

				// Look up the Product reference with the general product identifier and the Purchasing 
				// system's products collection.
				Product product = unityStoreController.products.WithID(productId);

				// If the look up found a product for this device's store and that product is ready to be sold ... 
				if (product != null && product.availableToPurchase)
				{
					// Set before InitiatePurchase so that ProcessPurchase treats the resulting
					// callback as a fresh purchase that must be validated.
					PendingTransactions = true;

					if (purchaseInfoPanel != null)
						purchaseInfoPanel.SendContactingMSG(false);

					GameFSM.Instance.SkipInitializationWhenReturningFromBackground(60f);
					unityStoreController.InitiatePurchase(product);
				}
			}
		}
	}


	/// <summary>
	/// Only Apple platforms restore here; on any other platform the method does nothing after the
	/// initialization check.
	/// </summary>
	public void RestorePurchases()
	{
		// If we haven't yet been connected to the real purchasing system, just ignore the request.
		if (!IsInitialized())
		{
			return;
		}

		GameFSM.Instance.ToggleSkipInitializationWhenReturningFromBackground(true);

		if (Application.platform == RuntimePlatform.IPhonePlayer ||
			Application.platform == RuntimePlatform.OSXPlayer)
		{
			IAppleExtensions appleExtensions = unityStoreExtensionProvider.GetExtension<IAppleExtensions>();

			PendingRestoration = true;

			if (GladiatorShopWindows.Instance != null) GladiatorShopWindows.Instance.restoreButton.gameObject.SetActive(false);
			if (purchaseInfoPanel != null) purchaseInfoPanel.SendContactingMSG(true);

			GameFSM.Instance.SkipInitializationWhenReturningFromBackground(60f);
			// The callback's result is not inspected: the restore flag is cleared and the success
			// message shown either way, while the store delivers the restored transactions
			// themselves to ProcessPurchase.
			appleExtensions.RestoreTransactions((result) =>
			{
				PendingRestoration = false;

				if (purchaseInfoPanel != null) purchaseInfoPanel.SendMsgSuccess();
				if (GladiatorShopWindows.Instance != null) GladiatorShopWindows.Instance.restoreButton.gameObject.SetActive(true);
			});
		}
	}


	// ==================================================
	//  Purchasing callbacks
	// ==================================================

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		// Purchasing has succeeded initializing. Collect our Purchasing references.

		// Overall Purchasing system, configured with products for this application.
		unityStoreController = controller;

		// Store specific subsystem, for accessing device-specific store features.
		unityStoreExtensionProvider = extensions;
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		// Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason 
		// with the user.
	}

	/// This will be called when a purchase completes.
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs _purchaseEvents)
	{
		// Chooses the lookup by whether BuyProduct recorded an in-game name: with a name, GetItem
		// also matches that name; without one, such as a purchase redelivered after a restart,
		// GetItemFromId takes the first item with the id.
		BravoShopItem item;
		if (string.IsNullOrEmpty(currentProductInGameName))
			item = GetItemFromId(_purchaseEvents.purchasedProduct.definition.storeSpecificId);
		else
			item = GetItem(_purchaseEvents.purchasedProduct.definition.storeSpecificId);

		string receiptJson = string.Empty;
		string androidSignature = string.Empty;
		// When no receipt can be extracted, the purchase is reported as failed and Complete is
		// returned, so the store does not deliver it again.
		if (!m_inAppValidator.GetReceipt(_purchaseEvents.purchasedProduct, out receiptJson, out androidSignature))
		{
			EventTracker.Instance.purchaseVerification(RECEIPT_ERROR, "invalid");
			PurchaseFailed(_purchaseEvents.purchasedProduct, PurchaseFailureReason.Unknown);
			return PurchaseProcessingResult.Complete;
		}

		string transactionID = _purchaseEvents.purchasedProduct.transactionID;
		
		var userId = GameFSM.userSaveGame.GetUserInfo().GetUserId();

		// Only purchases started through BuyProduct outside a restore are validated; purchases
		// arriving while none is pending, or during a restore, are granted directly in the else
		// branch.
		bool perfomServerValidation = PendingTransactions && !PendingRestoration;

		if (perfomServerValidation)
		{
			IPurchaseReceipt googleReceipt = null;
			if (!m_inAppValidator.LocalValidation(_purchaseEvents.purchasedProduct, item.isSubcription, out googleReceipt))
			{
				PurchaseFailed(_purchaseEvents.purchasedProduct, PurchaseFailureReason.PaymentDeclined);
				return PurchaseProcessingResult.Complete;
			}

			// The expiry stays MinValue when a platform branch finds no receipt or a receipt of
			// another type, so a subscription then counts as expired at the check below.
			DateTime subscriptionExpirationDate = DateTime.MinValue;
			if (Application.platform == RuntimePlatform.Android)
			{
				GooglePlayReceipt receipt = googleReceipt as GooglePlayReceipt;
				if (receipt != null)
				{
					// The expiry is taken as one month after the purchase date; AddMonths keeps
					// the day of the month and clamps it to the last day of a shorter month.
					subscriptionExpirationDate = receipt.purchaseDate.AddMonths(1);
				}
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				AppleInAppPurchaseReceipt receipt = googleReceipt as AppleInAppPurchaseReceipt;
				if (receipt != null)
				{
					subscriptionExpirationDate = receipt.subscriptionExpirationDate;
				}
			}
			else if (Application.isEditor)
			{
				subscriptionExpirationDate = TimeManager.Instance.GetServerTime().AddMonths(1);
			}

			// An expired subscription is completed without granting anything or raising any event.
			if (item.isSubcription && subscriptionExpirationDate < TimeManager.Instance.GetServerTime())
			{
				return PurchaseProcessingResult.Complete;
			}

			// The editor uses a fixed id instead of the receipt's transaction id, which is what
			// the server validation receives.
			transactionID = (Application.isEditor) ? "111" : googleReceipt.transactionID;

			// Perfom server validation
			m_inAppValidator.ServerValidationAndroid(receiptJson, transactionID, userId, androidSignature, Debug.isDebugBuild || DeveloperMenu.DeveloperMenuEnabled, (validationResponse, error) =>
			{
				// The purchase is granted on success, on network, timeout, HTTP, serialization,
				// unknown or None responses, whenever ToggleSkipServerValidation turned validation
				// off, or on a duplicate of a non-consumable; every other response fails it. In
				// both cases the result is logged and the product confirmed, which finishes the
				// Pending result returned below.
				string message = string.Format("[{0}] - {1}", validationResponse, error);
				if (m_skipServerValidation ||
					validationResponse == InAppValidator.ValidationResponses.Success ||
					validationResponse == InAppValidator.ValidationResponses.NetworkError ||
					validationResponse == InAppValidator.ValidationResponses.Timeout ||
					validationResponse == InAppValidator.ValidationResponses.None ||
					validationResponse == InAppValidator.ValidationResponses.HttpError ||
					validationResponse == InAppValidator.ValidationResponses.SerializationError ||
					validationResponse == InAppValidator.ValidationResponses.UnknownValidationError ||
					(validationResponse == InAppValidator.ValidationResponses.DuplicatedValidPurchase && _purchaseEvents.purchasedProduct.definition.type == ProductType.NonConsumable))
				{
					if (purchaseInfoPanel != null) purchaseInfoPanel.SendMsgSuccess();
					// Passes the computed expiry, so ApplyPurchase's one-month fallback is not
					// used on this path.
					ApplyPurchase(_purchaseEvents, item, receiptJson, androidSignature, transactionID, validationResponse, subscriptionExpirationDate);
				}
				else
				{
					PurchaseFailed(_purchaseEvents.purchasedProduct, PurchaseFailureReason.PaymentDeclined);
				}

				EventTracker.Instance.purchaseVerification(message, transactionID);
				unityStoreController.ConfirmPendingPurchase(_purchaseEvents.purchasedProduct);
			});

			// We did not process the purchase yet.
			return PurchaseProcessingResult.Pending;
		}
		else
		{
			// Pending transaction or restore, so mark as complete
			EventTracker.Instance.purchaseVerification("[Pending transaction or restore]", transactionID);
			// No expiry is passed here, so a subscription granted this way expires one month after
			// the current server time, set in ApplyPurchase.
			ApplyPurchase(_purchaseEvents, item, receiptJson, androidSignature, transactionID, InAppValidator.ValidationResponses.Success);
			return PurchaseProcessingResult.Complete;
		}
	}


	/// <summary>
	/// Clears the pending flag and routes by whether the item is a subscription; a null expiry, the
	/// optional default, becomes server time plus one month.
	/// </summary>
	void ApplyPurchase(PurchaseEventArgs _purchaseEvents, BravoShopItem item, string receipt, string signature, string transactionId, InAppValidator.ValidationResponses validationResponse, DateTime? subscriptionExpirationDate = null)
	{
		PendingTransactions = false;

		if (item.isSubcription)
		{
			if(subscriptionExpirationDate == null)
			{
				var serverTime = TimeManager.Instance.GetServerTime();
				subscriptionExpirationDate = serverTime.AddMonths(1);
			}

			ApplySubscriptionPurchase(_purchaseEvents, receipt, item, signature, subscriptionExpirationDate.Value, transactionId, validationResponse);
		}
		else
		{
			ApplyRegularPurchase(_purchaseEvents, receipt, item, signature, transactionId, validationResponse);
		}
	}

	/// <summary>
	/// Give the right item of the user according to its purchased item
	/// </summary>
	/// <param name="args">Purchase Definition</param>
	protected void ApplyRegularPurchase(PurchaseEventArgs args, string receipt, BravoShopItem item, string signature, string transactionId, InAppValidator.ValidationResponses validationResponse)
	{
		GameFSM.Instance.ToggleSkipInitializationWhenReturningFromBackground(false);

		if (unityStoreController != null) unityStoreController.ConfirmPendingPurchase(args.purchasedProduct);

		// Only the first matching flag is honoured, in the order offer, hard coins, new offer; an
		// item with none of them grants nothing but still raises the success event.
		if (item.isOffer)
		{
			DoSpecialOfferPurchaseActions(item, "Passed");
		}
		else if (item.isHardCoinsPayment)
		{
			DoInGamePurchaseActions(item, "Passed");
		}
		else if (item.isNewOffer)
		{
			DoNewOffersPurchaseActions(item, "Passed");
		}

		PendingTransactions = false;
		if (OnGHPurchaseSuccesfull != null) OnGHPurchaseSuccesfull(item, true, receipt, signature, transactionId, validationResponse);
	}

	protected void ApplySubscriptionPurchase(PurchaseEventArgs args, string receipt, BravoShopItem item, string signature, DateTime expirationDate, string transactionId, InAppValidator.ValidationResponses validationResponse)
	{
		GameFSM.Instance.ToggleSkipInitializationWhenReturningFromBackground(false);

		if (unityStoreController != null)
			unityStoreController.ConfirmPendingPurchase(args.purchasedProduct);

		if (item.isSubcription)
		{
			// Passes whether an Apple restore was running when this grant happened, so the
			// subclass can tell restored subscriptions from new ones.
			DoSuscriptionPurchaseActions(item, "Passed", expirationDate, PendingRestoration);
		}

		if (OnGHPurchaseSuccesfull != null) OnGHPurchaseSuccesfull(item, true, receipt, signature, transactionId, validationResponse);
	}

	/// <summary>
	/// Shared failure path: clears the pending flag, maps the reason to a message ("Purchase Fail"
	/// for any reason not listed), confirms the product and notifies listeners.
	/// </summary>
	protected void PurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		GameFSM.Instance.ToggleSkipInitializationWhenReturningFromBackground(false);

		PendingTransactions = false;

		string errorMessage = "Purchase Fail";
		switch (failureReason)
		{
			case PurchaseFailureReason.DuplicateTransaction:
				errorMessage = "Duplicate Transaction";
				break;
			case PurchaseFailureReason.ExistingPurchasePending:
				errorMessage = "Existing Purchase Pending";
				break;
			case PurchaseFailureReason.PaymentDeclined:
				errorMessage = "Payment Declined";
				break;
			case PurchaseFailureReason.ProductUnavailable:
				errorMessage = "Product Unavailable";
				break;
			case PurchaseFailureReason.PurchasingUnavailable:
				errorMessage = "Purchasing Unavailable";
				break;
			case PurchaseFailureReason.SignatureInvalid:
				errorMessage = "Signature Invalid";
				break;
			case PurchaseFailureReason.UserCancelled:
				errorMessage = "User Cancelled";
				break;
			case PurchaseFailureReason.Unknown:
				errorMessage = "Unknown";
				break;
		}

		// Finish the purchase, so this code will not be triggered again, even with the app restarting
		if (unityStoreController != null) unityStoreController.ConfirmPendingPurchase(product);

		// Send error message
		if (OnGHPurchaseFailed != null) OnGHPurchaseFailed(product, errorMessage);

		// The failure message is shown only while one of the two shop windows is active and
		// enabled.
		if (purchaseInfoPanel != null && ((GladiatorShopWindows.Instance != null && GladiatorShopWindows.Instance.isActiveAndEnabled)
			|| (GladiatorOffersShopWindows.Instance != null && GladiatorOffersShopWindows.Instance.isActiveAndEnabled)))
			purchaseInfoPanel.SendMsgFailed(errorMessage);
	}

	/// <summary>
	/// The remote NewStore setting picks which shop UI handles the request; in the old shop both
	/// REGULAR and GEMS open the main window with the source, and any mode not listed does nothing.
	/// </summary>
	public void OpenShopWindows(ShopOpenModes mode, string source, GameOffer offer = null, string titleKey = null)
	{
		bool newStore = RemoteSettingsController.Instance.LiveSettings.NewStore;

		switch (mode)
		{
			case ShopOpenModes.REGULAR:
				if (newStore)
				{
					GladiatorOffersShopWindows.Instance.Open(GladiatorOffersShopWindows.WindowStates.GETGLADIATOR);
				}
				else
				{
					GladiatorShopWindows.Instance.Open(source);
				}
				break;
			case ShopOpenModes.VIP:
				if (newStore)
				{
					GladiatorOffersShopWindows.Instance.Open(GladiatorOffersShopWindows.WindowStates.VIP);
				}
				else
				{
					GladiatorShopWindows.Instance.OpenSubscriptionWindowFromOutside(source);
				}
				break;
			case ShopOpenModes.OFFER:
				if (newStore)
				{
					GladiatorOffersShopWindows.Instance.Open(GladiatorOffersShopWindows.WindowStates.OFFERS);
				}
				else
				{
					GladiatorShopWindows.Instance.OpenOffersWindowFromOutside(source, offer, titleKey);
				}
				break;
			case ShopOpenModes.GEMS:
				if (newStore)
				{
					GladiatorOffersShopWindows.Instance.Open(GladiatorOffersShopWindows.WindowStates.HARDCOINS);
				}
				else
				{
					GladiatorShopWindows.Instance.Open(source);
				}
				break;
		}
	}

	public bool ShopWindowIsOpened()
	{
		// Uses activeSelf, so a window counts as open even when one of its parents is inactive.
		bool newStoreOpened = GladiatorOffersShopWindows.Instance != null && GladiatorOffersShopWindows.Instance.gameObject.activeSelf;
		bool oldStoreOpened = GladiatorShopWindows.Instance != null && GladiatorShopWindows.Instance.gameObject.activeSelf;
		return newStoreOpened || oldStoreOpened;
	}

	public void CloseShopWindows()
	{
		// Closes only the window for the current NewStore setting; the other shop stays open if it
		// is open.
		if (RemoteSettingsController.Instance.LiveSettings.NewStore)
		{
			GladiatorOffersShopWindows.Instance.Close();
		}
		else
		{
			GladiatorShopWindows.Instance.Close();
		}
	}

	// ==================================================
	//  Pending Products
	// ==================================================
	public bool CheckIfProductIdIsOk(string _productId)
	{
		// Platform ends as GOOGLE, so each item's Google id is compared exactly and
		// case-sensitively; returns true on the first match.
		bool isOk = false;
		BravoShopItem.ShopItemStore platform = BravoShopItem.ShopItemStore.ITUNES;
			platform = BravoShopItem.ShopItemStore.GOOGLE;

		foreach (BravoShopItem item in ShopItems)
		{
			string val = item.GetProductId(platform);
			if (val == _productId)
			{
				isOk = true;
				break;
			}
		}
		return isOk;
	}

	/// <summary>
	/// Store callback for failed purchases; it shares PurchaseFailed with the validation failures,
	/// so the pending flag is cleared and the product is confirmed.
	/// </summary>
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		if (purchaseInfoPanel != null) purchaseInfoPanel.SendMsgSuccess();
		PurchaseFailed(product, failureReason);
	}


	// ==================================================
	//  Implementations
	// ==================================================

	/// <summary>
	/// Give item(s) to the user after buying it witht he action index
	/// </summary>
	/// <param name="_item"></param>
	/// <param name="_verificationMsg"></param>
	public abstract void DoNewOffersPurchaseActions(BravoShopItem _item, string _verificationMsg);
	/// <summary>
	/// Grant hooks that subclasses implement; ApplyRegularPurchase and ApplySubscriptionPurchase
	/// call them with the message "Passed".
	/// </summary>
	public abstract void DoInGamePurchaseActions(BravoShopItem _item, string _verificationMsg);
	public abstract void DoSuscriptionPurchaseActions(BravoShopItem _item, string _verificationMsg, DateTime expirationDate, bool isRestore);
	public abstract void DoSpecialOfferPurchaseActions(BravoShopItem _item, string _verificationMsg);
	public abstract int GetQuantityByID(string id);
}
