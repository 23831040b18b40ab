/*
 * Runs a single persistent in-app store for Unity. On the first Open it starts the billing layer
 * and asks for product data for every shop item's iTunes and Google ids. Google billing events,
 * subscribed while enabled, feed inventory, purchase and consume results back. Inventory rebuilds
 * the product list, re-grants owned non-consumables and marks the shop initialized. A purchase or
 * consume records its item and transaction as pending; PurchaseValidation then reports them to
 * listeners and subclass hooks and clears the pair. Subclasses supply the reward and verdict
 * hooks.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Com.EvriNor.Common.Base;
using DarkTonic.MasterAudio;
using BestHTTP.JSON;
using System.Text;
using Newtonsoft.Json;

/// <summary>
/// Abstract base: derived shops implement the reward and verdict hooks, and this class routes store
/// events to them.
/// </summary>
public abstract class BravoShop : MonoBehaviour
{
    /// <summary>
    /// Backing field for Instance. Awake sets it for the first shop and OnDestroy clears it, so the
    /// getter can search again.
    /// </summary>
    private static BravoShop instance = null;

    /// <summary>
    /// Passed to IAP.init and as the first argument of every AppsFlyer.validateReceipt call.
    /// </summary>
    [SerializeField]
    public string androidPortalPublicKey;

	/// <summary>
	/// Each message key field is handed unchanged to messagesPopup.Open or Close, which turns it
	/// into what is displayed.
	/// </summary>
	[SerializeField]
	public string contactingStoreMessageKey;

	[SerializeField]
	public string processingPurchaseMessageKey;

	[SerializeField]
	public string thankYouMessageKey;

	[SerializeField]
	public string errorMessageKey;

	[SerializeField]
	public string jailbreakMessageKey;

	[SerializeField]
	public string restorePurchasesMessageKey;

	[SerializeField]
	public string restorePurchasesSuccessMessageKey;

    [SerializeField]
    public AudioClip purchaseSuccessSound;

	/// <summary>
	/// Awake instantiates a copy of each entry under this object, but SearchItem, EnableProducts
	/// and the inventory pass all read this array itself, not the copies.
	/// </summary>
	[SerializeField]
	public BravoShopItem[] shopItems;

	[SerializeField]
	public Transform shopGrp;

    [SerializeField]
    public bool validateReceiptIOS;

    /// <summary>
    /// When false, Android purchases go straight to PurchaseValidation(true, ...). When true, the
    /// receipt is sent to AppsFlyer.validateReceipt, and nothing here completes the purchase until
    /// PurchaseValidation is called.
    /// </summary>
    [SerializeField]
    public bool validateReceiptAndroid;

	[SerializeField]
	public List<string> receiptValidationErrorCodeExceptionsIOS = new List<string>();

	/// <summary>
	/// In PurchaseValidation each entry is trimmed and compared with the error string. A match
	/// turns a failed validation into a normal purchase end without PurchaseFake.
	/// </summary>
	[SerializeField]
	public List<string> receiptValidationErrorCodeExceptionsAndroid = new List<string>();

    /// <summary>
    /// Optional: every popup call checks it for null, so a shop without it shows no messages.
    /// </summary>
    [SerializeField]
    public BravoShopMessagePopup messagesPopup;

    /// <summary>
    /// Required: Open and Close toggle it without a null check.
    /// </summary>
    [SerializeField]
    public GameObject shopCamera;

    /// <summary>
    /// When set, a successful PurchaseEnd while the shop is open schedules Close two seconds later.
    /// </summary>
    [SerializeField]
    public bool autoClose;

    // Public
    public static BravoShop Instance
    {
        // Falls back to a scene search when no shop has registered, for example before Awake or
        // after the registered shop is destroyed. Returns null if none exists.
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(BravoShop)) as BravoShop;
            }

            return instance;
        }
        
        private set
        {
            instance = value;
        }
    }

    /// <summary>
    /// Holds the menu name from the last Open; Close does not clear it.
    /// </summary>
    public string ContextWhereOpened { get; private set; }

    public delegate void ShopReady();
    /// <summary>
    /// Raised from CommonProductListReceived, that is, after every successful inventory query, once
    /// the items are enabled.
    /// </summary>
    public event ShopReady onShopReady;

    /// <summary>
    /// Raised only from PurchaseValidation, which passes true for _isValid, the Android
    /// originalJson as receipt, and orderId as transaction id.
    /// </summary>
    public delegate void PurchaseCorrect(BravoShopItem _item, bool _isValid, string _receipt, string _signature, string _transactionId);
	public event PurchaseCorrect onPurchaseSuccesfull;

    public delegate void RestorePurchases();
    /// <summary>
    /// Raised only from RestoreEndOK, after the success message is shown.
    /// </summary>
    public event RestorePurchases OnRestorePurchases;

	public delegate void ShopClosedHandler();
	/// <summary>
	/// Raised last in Close, after the camera, tooltip canvas and item group are reset.
	/// </summary>
	public event ShopClosedHandler OnShopCloseEvent;

    public delegate void ShopOpenHandler(string _context, bool _auto);
    /// <summary>
    /// Raised at the end of Open, even on the jailbroken path where no items are shown.
    /// </summary>
    public event ShopOpenHandler OnShopOpen;

    // Internal
    private List<IAPProduct> productList = new List<IAPProduct>(); // List of all the products
    private List<string> transactionIdsOfCompletedPurchases = new List<string>();
    /// <summary>
    /// The tooltip manager's previous canvas, saved by Open and restored by Close. Calling Open
    /// twice without Close would save the shop's own canvas instead.
    /// </summary>
    private Canvas tooltipManagerTempCanvas;

	/// <summary>
	/// Replaced by each successful inventory query.
	/// </summary>
	private List<GoogleSkuInfo> productListGoogle;
	private List<GooglePurchase> alreadyPurchased;

    /// <summary>
    /// Set only in CommonProductListReceived. Until inventory arrives, every Open calls Initialize
    /// again and RestoreProducts does nothing.
    /// </summary>
    protected bool initialized = false;
    /// <summary>
    /// Gates the thank-you message and auto close in PurchaseEnd.
    /// </summary>
    private bool isOpened = false;

    // Pending Validation
    private BravoShopItem pendingItemForValidation = null;
    /// <summary>
    /// Set together by PurchaseSuccessfulAndroid or ConsumeProductSuccess and cleared together by
    /// PurchaseValidation. A second purchase before validation overwrites the first.
    /// </summary>
    private GooglePurchase pendingTransactionAndroid = null;


    /// <summary>
    /// Called for owned non-consumables re-granted from inventory and for each purchase that passes
    /// PurchaseValidation.
    /// </summary>
    public abstract void PurchaseSuccessful(string _productId, BravoShopItem.ShopItemStore _store);
    public abstract void PurchaseFake();
    public abstract void PurchaseUnknown(string _productId, BravoShopItem.ShopItemStore _store);
    public abstract void PurchaseNotVerified(string _productId, BravoShopItem.ShopItemStore _store);
    /// <summary>
    /// Called after every inventory load, right after onShopReady.
    /// </summary>
    public abstract void SetRewards();
    
    // Unity
	private void Awake()
	{
        // Only the first shop registers. A later one still instantiates items and survives loads,
        // but it is not returned by Instance unless the first is gone.
        if (instance == null)
        {
            Instance = this;
        }

        // Instanciate items
        for (int _count = 0; _count < shopItems.Length; _count++)
        {
            // Parenting under this object makes the copies persist with it through
            // DontDestroyOnLoad.
            BravoShopItem _newItem = Instantiate(shopItems[_count]) as BravoShopItem;
            _newItem.transform.parent = transform;
        }

        DontDestroyOnLoad(gameObject);

        if (messagesPopup != null)
        {
            // The popup and item group stay hidden until Open or a message call shows them.
            messagesPopup.gameObject.SetActive(false);
        }

        // Close shop
		if (shopGrp != null)
        {
			shopGrp.gameObject.SetActive(false);
        }
	}

    private void OnEnable()
    {
        // Static events would keep calling a disabled shop, so OnDisable removes the same
        // handlers. Removing with new delegates works because delegate equality compares target
        // and method.
        GoogleIABManager.billingSupportedEvent                += new Action(AndroidBillingSupported);
        GoogleIABManager.billingNotSupportedEvent             += new Action<string>(AndroidBillingNoSupported);
        GoogleIABManager.queryInventorySucceededEvent         += new Action<List<GooglePurchase>, List<GoogleSkuInfo>>(QueryInventoryReceived);
        GoogleIABManager.queryInventoryFailedEvent            += new Action<string>(ProductListFailed);
        GoogleIABManager.purchaseSucceededEvent               += new Action<GooglePurchase>(PurchaseSuccessfulAndroid);
        GoogleIABManager.purchaseFailedEvent                  += new Action<string, int>(PurchaseEndAndroid);
        GoogleIABManager.consumePurchaseSucceededEvent 		  += new Action<GooglePurchase>(ConsumeProductSuccess);
    }

    private void OnDisable()
    {
        GoogleIABManager.billingSupportedEvent                -= new Action(AndroidBillingSupported);
        GoogleIABManager.billingNotSupportedEvent             -= new Action<string>(AndroidBillingNoSupported);
        GoogleIABManager.queryInventorySucceededEvent         -= new Action<List<GooglePurchase>, List<GoogleSkuInfo>>(QueryInventoryReceived);
        GoogleIABManager.queryInventoryFailedEvent            -= new Action<string>(ProductListFailed);
        GoogleIABManager.purchaseSucceededEvent               -= new Action<GooglePurchase>(PurchaseSuccessfulAndroid);
        GoogleIABManager.purchaseFailedEvent                  -= new Action<string, int>(PurchaseEndAndroid);
        GoogleIABManager.consumePurchaseSucceededEvent 		  -= new Action<GooglePurchase>(ConsumeProductSuccess);
    }
	
	/// <summary>
	/// Lets the Instance getter find another shop after this one is destroyed.
	/// </summary>
	private void OnDestroy()
	{
        instance = null;
	}

    // Open
	public virtual void Open(string _menuWhereOpened, bool _auto = false, bool _showItems = true)
	{
        shopCamera.gameObject.SetActive(true);

        // Redirects tooltips onto this shop's Canvas for as long as it is open.
        tooltipManagerTempCanvas = ToolTipManager.Instance.canvas;
        ToolTipManager.Instance.canvas = GetComponent<Canvas>();

        // Save context
        ContextWhereOpened = _menuWhereOpened;

        EventTracker.Instance.ShopEntered(_menuWhereOpened);

		// Check if this is a jailbroken device 
		if (GameFSM.userSaveGame.isJailBroken)
		{
			// A jailbroken device never shows items or contacts the store; the popup closes with
			// the jailbreak message after a 2 second delay.
			CloseMessagePopUp(jailbreakMessageKey, 2.0f);
		}
		else
		{
            if (shopGrp != null)
            {
                // With _showItems false the item group stays hidden, but the store connection is
                // still started.
                if (_showItems)
                {
                    shopGrp.gameObject.SetActive(true);
                }
            }

			// Initialize store connection
			if (!initialized)
			{
				// The contacting message stays until CommonProductListReceived closes the popup. A
				// failed query leaves it showing, because ProductListFailed does nothing.
				Initialize();
				OpenMessagePopUp(contactingStoreMessageKey);			
			}
		}

        isOpened = true;

        if (OnShopOpen != null)
            OnShopOpen(_menuWhereOpened, _auto);
	}

    // Close
    public virtual void Close(GameObject _target = null)
    {
        shopCamera.gameObject.SetActive(false);

        // Restores the canvas saved by Open; without a prior Open this assigns null.
        ToolTipManager.Instance.canvas = tooltipManagerTempCanvas;
        
        isOpened = false;

        // Close message popup
        CloseMessagePopUp(string.Empty, 0);

        // Close shop
        shopGrp.gameObject.SetActive(false);

		if (OnShopCloseEvent != null) 
			OnShopCloseEvent ();
    }

    // Search
    public BravoShopItem SearchItem(string _id, BravoShopItem.ShopItemStore _storeType)
    {
        // A linear scan that returns the first item whose id for that store equals _id, or null.
        // With duplicate ids the earlier entry wins.
        foreach (BravoShopItem _item in shopItems)
        {
            if (_item.GetProductId(_storeType) == _id)
            {
                return _item;
            }
        }
        return null;
    }

	/// <summary>
	/// Only shows the restore message, and only after inventory has loaded. RestoreEndOK or
	/// RestoreEnd replaces that message.
	/// </summary>
	public void RestoreProducts()
	{
		// Check current status
		if (!initialized)
		{
			return;
		}

		OpenMessagePopUp(restorePurchasesMessageKey);
	} 

    /// <summary>
    /// Items are disabled even before initialization, but the processing message appears only once
    /// the store is initialized.
    /// </summary>
    public void PurchaseInProgress()
    {
        // Disable items
        EnableProducts(false);

        // Update screen messages
        if (initialized)
        {
            OpenMessagePopUp(processingPurchaseMessageKey);
        }
    }

    /// <summary>
    /// Keeps shopItems order and skips empty ids; for example, Google ids "a", "", "b" give ["a",
    /// "b"].
    /// </summary>
    public string[] GetProductsIdsArray(BravoShopItem.ShopItemStore _type)
    {
        List<string> _ids = new List<string>();

        for (int _count = 0; _count < shopItems.Length; _count++)
        {
            if (!string.IsNullOrEmpty(shopItems[_count].GetProductId(_type)))
            {
                _ids.Add(shopItems[_count].GetProductId(_type));
            }
        }

        string[] _array = new string[_ids.Count];

        for (int i = 0; i < _ids.Count; i++)
        {
            _array[i] = _ids[i];
        }

        return _array;
    }

    /// <summary>
    /// Does not set initialized itself; the flag becomes true only when the Google inventory event
    /// reaches CommonProductListReceived.
    /// </summary>
    public virtual void Initialize()
	{
        if (initialized) 
		{
			return;
		}		

        // Initialize
        IAP.init(androidPortalPublicKey);

		// Request product list
        IAP.requestProductData(GetProductsIdsArray(BravoShopItem.ShopItemStore.ITUNES), GetProductsIdsArray(BravoShopItem.ShopItemStore.GOOGLE), GetProducts);
	}

	/// <summary>
	/// Does nothing while this GameObject is inactive. For each product from the last inventory,
	/// the first item with the same Google id receives the product and flag. Items without a match
	/// are untouched, and iTunes ids are never compared.
	/// </summary>
	private void EnableProducts(bool _enable)
	{
		if (gameObject.activeSelf)
        {
            foreach (IAPProduct _prod in productList)
            {
                foreach (BravoShopItem _item in shopItems)
                {
                    if (_item.GetProductId(BravoShopItem.ShopItemStore.GOOGLE) == _prod.productId)
                    {
						_item.IsReadyToBeBought(_prod, _enable, this);
                        break;
                    }
                }
            }
        }
    }

	private BravoShopMessagePopup GetShopMessagePopUp()
	{
		return FindObjectOfType(typeof(BravoShopMessagePopup)) as BravoShopMessagePopup;
	}

	public void OpenMessagePopUp(string _message)
	{
        if (messagesPopup != null)
        {
            messagesPopup.Open(_message);
        }
	}

	public void CloseMessagePopUp(string _message, float _delay)
	{
        if (messagesPopup != null)
        {
            messagesPopup.Close(_message, _delay);
        }
    }

	/// <summary>
	/// Rebuilds productList with one IAPProduct per returned SKU, so EnableProducts reaches only
	/// items the store listed.
	/// </summary>
	private void QueryInventoryReceived(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
        // Rebuild product list
        productList = new List<IAPProduct>();

        foreach (GoogleSkuInfo _sku in skus)
        {
            productList.Add(new IAPProduct(_sku));
        }
        		
		alreadyPurchased = purchases;
		productListGoogle = skus;


        // Check if purchases
        foreach (GooglePurchase _youWon in purchases)
        {
            // Items are scanned in order. An owned non-consumable that the item reports as not
            // purchased is marked and granted, then the scan stops. Already-owned items and other
            // purchase states let the scan continue to later items with the same id.
            foreach (BravoShopItem _item in shopItems)
            {
                if(_item.GetProductId(BravoShopItem.ShopItemStore.GOOGLE) == _youWon.productId && !_item.consumable)
                {
					// Only consider purchased the ones which are not refunded nor cancelleds
					if (_youWon.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
					{
						// Check if it is owned (permanent purchase) but not owned by the user
						if (!_item.IsPurchased())
						{
							_item.SetAlreadyPurchased(_youWon.productId, this);
							PurchaseSuccessful(_youWon.productId, BravoShopItem.ShopItemStore.GOOGLE);
							break;
						}
					}
                }
                else if(_item.GetProductId(BravoShopItem.ShopItemStore.GOOGLE) == _youWon.productId && _item.consumable)
                {
                    // A consumable found in inventory is consumed. A successful consume arrives as
                    // consumePurchaseSucceededEvent, which ConsumeProductSuccess turns into a
                    // grant.
                    _item.ConsumeProduct();
                    break;
                }
            }
        }

        // Runs after the purchases are processed, so SetRewards sees any re-granted items.
        CommonProductListReceived();
    }

    /// <summary>
    /// Sets the flag before enabling items and notifying listeners, then closes the contacting
    /// message.
    /// </summary>
    private void CommonProductListReceived()
    {
		initialized = true;

        // Enable items
        EnableProducts(true);

        // Send ready event
        if (onShopReady != null)
        {
            onShopReady();
        }

        // Set rewards
        SetRewards();

        CloseMessagePopUp(string.Empty, 0);
    }

    /// <summary>
    /// Leaves initialized false, so the next Open retries Initialize.
    /// </summary>
    private void ProductListFailed(string _error)
	{
	}

    private	void PurchaseEndAmazon(string _error)
	{
        // Enable products again
        EnableProducts(true);

		// Unable to buy
        CloseMessagePopUp(_error, 1);
	}

	/// <summary>
	/// Handles purchaseFailedEvent. Both arguments are ignored, and the generic error message is
	/// shown with a 1 second delay.
	/// </summary>
	private	void PurchaseEndAndroid(string _productId, int _number)
	{
	    // Enable products again
	    EnableProducts(true);
	    
	    // Unable to buy
	    CloseMessagePopUp(errorMessageKey, 1);
	}

	/// <summary>
	/// Plays the success sound even when the shop is closed. The thank-you message and auto close
	/// apply only while it is open.
	/// </summary>
	public void PurchaseEnd()
	{
        // Enable products again
        EnableProducts(true);

        SoundManager.Instance.Play2DSound(purchaseSuccessSound);

        // Thank you
        if(isOpened)
        {
            CloseMessagePopUp(thankYouMessageKey, 2);

            // Close is scheduled by name 2 seconds later, the same delay as the thank-you message.
            if (autoClose)
            {
                Invoke("Close", 2f);
            }
        }
	}

	/// <summary>
	/// The argument is ignored; the generic error key is always shown.
	/// </summary>
	private void PurchaseEnd(string _error)
	{
        // Enable products again
        EnableProducts(true);

        // Unable to buy
        CloseMessagePopUp(errorMessageKey, 1);
	}

    /// <summary>
    /// Shows the success message before raising OnRestorePurchases.
    /// </summary>
    private void RestoreEndOK()
	{
        // Enable products again
        EnableProducts(true);

        // Restore succeeded
        CloseMessagePopUp(restorePurchasesSuccessMessageKey, 2);

        // Inform rest of the world
        if (OnRestorePurchases != null)
        {
            OnRestorePurchases();
        }
	}
	
	private void RestoreEnd(string _error)
	{
        // Enable products again
        EnableProducts(true);

        // Unable to buy
        CloseMessagePopUp(errorMessageKey, 2);
	}


	/// <summary>
	/// Unknown product ids are ignored. Only non-consumables are handled here; consumables come
	/// through ConsumeProductSuccess, and both paths meet in PurchaseValidation.
	/// </summary>
	public void PurchaseSuccessfulAndroid(GooglePurchase _googlePurchase)
	{
		// search product
        BravoShopItem _item = SearchItem(_googlePurchase.productId, BravoShopItem.ShopItemStore.GOOGLE);
        if (_item == null)
		{
			return;
		}

        if (_item != null && !_item.consumable)
        {
        	pendingItemForValidation = _item;
        	pendingTransactionAndroid = _googlePurchase;

			//Validation Disable.
			if (!validateReceiptAndroid)
			{
				PurchaseValidation (true, "Success");
			}
			else
			{
        		// Price and currency come from the shop item, not from the Google purchase.
        		AppsFlyer.validateReceipt(androidPortalPublicKey, _googlePurchase.originalJson, _googlePurchase.signature, _item.Price,_item.CurrencyCode, new Dictionary<string, string> { } );
			}
        }
    }

	/// <summary>
	/// The consumable counterpart of PurchaseSuccessfulAndroid: the grant happens only after Google
	/// reports the consume succeeded.
	/// </summary>
	public void ConsumeProductSuccess(GooglePurchase _googlePurchase)
	{
		// search product
		BravoShopItem _item = SearchItem(_googlePurchase.productId, BravoShopItem.ShopItemStore.GOOGLE);
		if (_item == null)
		{
			return;
		}
		
		if (_item != null && _item.consumable)
		{
			pendingItemForValidation = _item;
			pendingTransactionAndroid = _googlePurchase;
			
			//Validation Disable.
			if (!validateReceiptAndroid)
			{
				PurchaseValidation (true, "Success");
			}
			else
			{
				AppsFlyer.validateReceipt(androidPortalPublicKey, _googlePurchase.originalJson, _googlePurchase.signature, _item.Price,_item.CurrencyCode, new Dictionary<string, string> { } );
			}
		}
	}

	/// <summary>
	/// Passes no callback, so the results can come back only through the Google events.
	/// </summary>
	private void AndroidBillingSupported()
	{
		IAP.requestProductData(GetProductsIdsArray(BravoShopItem.ShopItemStore.ITUNES), GetProductsIdsArray(BravoShopItem.ShopItemStore.GOOGLE), null);
	}

	void AndroidBillingNoSupported(string error)
	{
	}


	/// <summary>
	/// On success, listeners receive the item and the Android receipt before PurchaseSuccessful
	/// grants it, then PurchaseEnd thanks the user. On failure, a matching exception code also ends
	/// with PurchaseEnd, while any other error calls PurchaseFake and shows the error.
	/// </summary>
	public void PurchaseValidation(bool _success, string _error)
	{
		// A missing pending item or transaction forces the success path.
		if (pendingItemForValidation == null)
		{
			_success = true;
		}

		if (pendingTransactionAndroid == null)
		{
			_success = true;
		}

		// Success
        if (_success)
        {
            if (onPurchaseSuccesfull != null)
            {
                onPurchaseSuccesfull(pendingItemForValidation, true, pendingTransactionAndroid.originalJson, pendingTransactionAndroid.signature, pendingTransactionAndroid.orderId);
            }

			PurchaseSuccessful(pendingTransactionAndroid.productId, BravoShopItem.ShopItemStore.GOOGLE);

			// Thank you
			PurchaseEnd();
		}
		// Fail
		else
		{
			// check error codes exceptions
			bool display = true;
			List<string> exceptions = null;
			exceptions = receiptValidationErrorCodeExceptionsAndroid;
			
	        for (int i = 0; i < exceptions.Count; i++)
	        {
		        string exception = exceptions[i].Trim();
                // Uses culture-sensitive CompareTo. For example, the entry " E1 " trims to "E1",
                // matches the error "E1", and suppresses PurchaseFake.
                if (exception.CompareTo(_error) == 0)
                {   
					display = false;
	            	break;
				}
	        }

			if (display)
			{
				PurchaseFake();

				// Show message
				PurchaseEnd(errorMessageKey);
			}
			else
			{
                PurchaseEnd(); 
            }
		}

        // Cleared on both paths, so a later call is not applied to this purchase.
        pendingItemForValidation = null;
        pendingTransactionAndroid = null;
    }

	public void GetProducts(List<IAPProduct> _products)
    {
    }

    // Subscription
    public void SetSubscriptionExpirationDate(string _baseEnconded)
    {
        // Both empty strings are replaced by TryGetValue results, which are null when a key is
        // missing.
        string receiptString = string.Empty;
        string expirationDateString = string.Empty;

        // Decodes base64 to UTF-8 text, then maps '=' to ':' and ';' to ',' so the key-value text
        // parses as a JSON object.
        byte[] bytes = Convert.FromBase64String(_baseEnconded);
        string decodedString = Encoding.UTF8.GetString(bytes);
        string replacedEquals = decodedString.Replace('=', ':');
        string replacedPuntuations = replacedEquals.Replace(';', ',');

        // Remove final comma not usable for JSON
        string tmpOut1 = replacedPuntuations.Substring(0, replacedPuntuations.Length-3);
        // The converted text loses its last three characters and is closed with " }". Input that
        // does not end as this expects fails to parse.
        string tmpOut2 = " }";
        string jsonString = string.Format("{0} {1}", tmpOut1, tmpOut2);

        Dictionary<string, string> dictionary = JsonConvert.DeserializeObject<Dictionary<string, string>>(jsonString);
        // purchase-info holds a second base64 payload that goes through the same conversion.
        dictionary.TryGetValue ("purchase-info", out receiptString);

        // Decode once more!
        receiptString = receiptString.Replace(':', '=');
        // The first pass turned base64 padding '=' into ':', so it is mapped back before decoding.
        bytes = Convert.FromBase64String(receiptString);
        decodedString = Encoding.UTF8.GetString(bytes);
        replacedEquals = decodedString.Replace('=', ':');
        replacedPuntuations = replacedEquals.Replace(';', ',');
        tmpOut1 = replacedPuntuations.Substring(0, replacedPuntuations.Length-3);
        tmpOut2 = " }";
        jsonString = string.Format("{0} {1}", tmpOut1, tmpOut2);

        Dictionary<string, string> dictionaryFinal = JsonConvert.DeserializeObject<Dictionary<string, string>>(jsonString);
        dictionaryFinal.TryGetValue ("expires-date-formatted", out expirationDateString);

        DateTime expirationDate = DateTime.MinValue;
        // Keeps only the first 19 characters; a shorter string throws ArgumentOutOfRangeException.
        var str = expirationDateString.Substring(0, 19);
        // A failed parse leaves DateTime.MinValue, and that value is stored anyway.
        DateTime.TryParse(str, out expirationDate);

        GameFSM.gameData.UpdateSubscriptionExpirationDate(expirationDate);
    }
}
