/*
 * Runs the main shop window as a singleton that survives scene loads. Open shows it over a blurred
 * render-texture background when no FENLAREXWindow is open, and over a black backdrop otherwise.
 * It then records the entry context, fills the starter-pack and special-offer columns, initializes
 * every item button and raises OnShopOpen. Close switches the camera, blur and sub-windows off,
 * resets the offer layouts, hides itself and raises OnShopCloseEvent. The subscription and offer
 * sub-windows hide the item group while shown, and SubscriptionWindowClosed or CloseOfferWindow
 * refresh the columns and show it again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Utils;

public class GladiatorShopWindows : MonoBehaviour
{
	#region Publics

	public delegate void ShopClosedHandler();
	public delegate void ShopOpenHandler(string _context, bool _auto);

	public event ShopClosedHandler OnShopCloseEvent;
	public event ShopOpenHandler OnShopOpen;

	/// <summary>
	/// Looks the shop up with FindObjectOfType only when nothing is cached; Init sets the cache and
	/// OnDestroy clears it.
	/// </summary>
	public static GladiatorShopWindows Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(GladiatorShopWindows)) as GladiatorShopWindows;
            }

            return instance;
        }

        private set
        {
            instance = value;

        }
    }

    public List<GladiatorHeroesShopItemButton> shopItemsBtn;
    public Transform shopGrp;
    public RebornButton closeBtn;
	public RebornButton backgroundButton;

	public GameObject shopCamera;

	public bool autoClose = false;
    public RebornButton restoreButton;

    /// <summary>
    /// Holds the context exactly as passed to Open, so it may be null or empty; only the copy sent
    /// to tracking and OnShopOpen is replaced with UNKNOWN.
    /// </summary>
    public string ContextWhereOpened { get; private set; }


    public GameOfferInsideShopColumn starterPackColumn;
    public GameOfferInsideShopColumn specialOfferColumn;

    #endregion

    #region Privates

    private const string CONFIRM_SUBSCRIPTION_TITLE_KEY = "CONFIRM_SUBSCRIPTION_TITLE";
    private const string CONFIRM_SUBSCRIPTION_BODY_ITUNES_KEY = "CONFIRM_SUBSCRIPTION_BODY_ITUNES";
    private const string CONFIRM_SUBSCRIPTION_BODY_GOOGLE_KEY = "CONFIRM_SUBSCRIPTION_BODY_GOOGLE";
    private const string SUBSCRIBE_KEY = "_SUBSCRIBE";
    private const string CANCEL_KEY = "_CANCEL";

    private const string WARNING_WINDOW_TITLE = "WARNING_WINDOW_TITLE";
    private const string WARNING_WINDOW_BODY = "WARNING_WINDOW_BODY";

    public YesNoWindow subscriptionConfirmationWindow;
    public SubscriptionInfoWindow subscriptionInfoWindow;
    public GameOfferWindow offerWindow;

    private static GladiatorShopWindows instance;

    #endregion

	public RenderTextureBackground background;
	public GameObject backgroundBlack;

	/// <summary>
	/// When false, CloseAll ignores clicks on the background and the background button; the close
	/// button still calls Close directly.
	/// </summary>
	public bool canCloseWithBg = true;

	private Texture reclycling;

	#region Unity methods
	/// <summary>
	/// Registers this object as the singleton only if none is cached yet. It then keeps the object
	/// across scene loads and starts with the window, item group and subscription info hidden.
	/// </summary>
	public void Init ()
	{
		if (instance == null){
			Instance = this;
		}
        DontDestroyOnLoad(this);
        
        this.gameObject.SetActive (false);
		if (shopGrp != null) {
			shopGrp.gameObject.SetActive(false);
		}
        subscriptionInfoWindow.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Handlers are attached here and removed in OnDisable, so they are live only while Open and
	/// Close keep the GameObject active.
	/// </summary>
	void OnEnable ()
    {
        background.GetComponent<RebornButton> ().OnClickEvent += CloseAll;

		backgroundButton.OnClickEvent += CloseAll;
        closeBtn.OnClickEvent += Close;

    }

	void OnDisable ()
    {
        background.GetComponent<RebornButton> ().OnClickEvent -= CloseAll;

		backgroundButton.OnClickEvent -= CloseAll;
        closeBtn.OnClickEvent -= Close;
	}

    /// <summary>
    /// Clears the static cache so that Instance searches again instead of returning a destroyed
    /// object.
    /// </summary>
    private void OnDestroy()
    {
        instance = null;
    }
    #endregion

    #region Publics methods
    /// <summary>
    /// Activates the object first so the OnEnable subscriptions are in place before anything else
    /// runs.
    /// </summary>
    public virtual void Open (string _menuWhereOpened, bool _showItems = true)
    {
        this.gameObject.SetActive(true);

        // With no FENLAREXWindow open, the blurred capture is used; otherwise the blur background
        // is hidden and a plain black backdrop sits behind the shop.
        if (FENLAREXWindow.GetOpenedWindows() == 0)
        {
            OpenWithBlurBackground();
        }
        else
        {
            background.gameObject.SetActive(false);
            backgroundBlack.gameObject.SetActive(true);
        }
        shopCamera.gameObject.SetActive (true);

        ContextWhereOpened = _menuWhereOpened;
        if (string.IsNullOrEmpty(_menuWhereOpened))
        {
            _menuWhereOpened = "UNKNOWN";
        }
        EventTracker.Instance.ShopEntered(_menuWhereOpened);

        InitializeSpecialsColumns();

        // When _showItems is false, the item group keeps whatever active state it already had.
        if (shopGrp != null)
        {
            if (_showItems)
            {
                shopGrp.gameObject.SetActive(true);
            }
        }

        foreach (GladiatorHeroesShopItemButton item in shopItemsBtn) {
			item.Init ();
		}

		backgroundButton.gameObject.SetActive (true);

        // The second argument is always true on this path.
        if (OnShopOpen != null)
        {
            OnShopOpen(_menuWhereOpened, true);
        }
    }

    /// <summary>
    /// Entry point for background clicks; it returns without closing when canCloseWithBg is false.
    /// </summary>
    public void CloseAll(GameObject _target = null) {
		if (!canCloseWithBg) {
			return;
		}

		Close (_target);
    }
	/// <summary>
	/// Switches off the camera, item group, both subscription windows and the blur. It then resets
	/// the four offer layouts before hiding the offer window, the background button and the shop.
	/// OnShopCloseEvent is raised last, once all of these are inactive.
	/// </summary>
	public virtual void Close(GameObject _target = null)  {
        shopCamera.gameObject.SetActive (false);

        shopGrp.gameObject.SetActive(false);

        subscriptionConfirmationWindow.Close(false);
        subscriptionInfoWindow.Close();
        CloseBlurbakcground();

        offerWindow.statueLayout.RestartContent();
        offerWindow.threeOffersLayout.RestartContent();
        offerWindow.specialOffer.RestartContent();
        offerWindow.threeOffersScrollLayout.RestartContent();

        offerWindow.gameObject.SetActive(false);
        backgroundButton.gameObject.SetActive (false);
        this.gameObject.SetActive (false);
        
        if (OnShopCloseEvent != null) {
			OnShopCloseEvent ();
		}
	}

    /// <summary>
    /// Opens a confirmation dialog showing the subscription's localized store price, and calls Buy
    /// only if the player confirms. If the store has no product for the item's id, nothing opens.
    /// </summary>
    public void OpenSubscriptionConfirmationWindow(BravoShopItem _item)
    {
        string titleKey = CONFIRM_SUBSCRIPTION_TITLE_KEY;
        string bodyKey = null;

        string productId = _item.GetProductId(ShopManager.Instance.GetStorePlatform());

        UnityEngine.Purchasing.Product product = ShopManager.Instance.GetShopInfoProductById(productId);

        if(product == null)
        {
            return;
        }

        bodyKey = RebornLocalization.Get(CONFIRM_SUBSCRIPTION_BODY_GOOGLE_KEY, product.metadata.localizedPriceString);

        CustomLocalization yesButtonLocalization = subscriptionConfirmationWindow.yesButton.GetComponentInChildren<CustomLocalization>();
        yesButtonLocalization.SetKey(SUBSCRIBE_KEY);

        CustomLocalization noButtonlocalization = subscriptionConfirmationWindow.noButton.GetComponentInChildren<CustomLocalization>();
        noButtonlocalization.SetKey(CANCEL_KEY);


        subscriptionConfirmationWindow.Open(
            delegate(bool _subscribe)
            {
                if(_subscribe)
                {
                    _item.Buy();
                }
            },
            titleKey,
            bodyKey,
            true
        );
    }

    /// <summary>
    /// When _openShopToo is true, opens the shop first, then hides the items and shows the
    /// subscription info. The FromOutside variant differs only in passing false to
    /// subscriptionInfoWindow.Open and in defaulting _openShopToo to true.
    /// </summary>
    public void OpenSubscriptionWindow(string _context, bool _openShopToo)
    {
        if(_openShopToo)
        {
            Open(_context, true);
        }
       
        shopGrp.gameObject.SetActive(false);
        subscriptionInfoWindow.Open(this, true);
    }

    public void OpenSubscriptionWindowFromOutside(string _context, bool _openShopToo = true)
    {
        if (_openShopToo)
        {
            Open(_context, true);
        }
        shopGrp.gameObject.SetActive(false);
        subscriptionInfoWindow.Open(this, false);
    }

    /// <summary>
    /// Refreshes the starter-pack and special-offer columns and shows the item group again;
    /// CloseOfferWindow does the same.
    /// </summary>
    public void SubscriptionWindowClosed ()
    {
        InitializeSpecialsColumns();
        shopGrp.gameObject.SetActive(true);
    }

    /// <summary>
    /// Shows an offer inside a shop that is already open; _menuWhereOpened is not used. The
    /// FromOutside variant opens the shop first and passes false instead of true to
    /// offerWindow.Open.
    /// </summary>
    public void OpenOffersWindow(string _menuWhereOpened, GameOffer _offer, string _titleKey)
    {
        shopGrp.gameObject.SetActive(false);
        offerWindow.gameObject.SetActive(true);
        offerWindow.Open(_offer, _titleKey, true, this);
    }

    public void OpenOffersWindowFromOutside(string _menuWhereOpened, GameOffer _offer, string _titleKey)
    {
        Open(_menuWhereOpened, true);
        shopGrp.gameObject.SetActive(false);
        offerWindow.gameObject.SetActive(true);
        offerWindow.Open(_offer, _titleKey, false, this);
    }

    public void CloseOfferWindow()
    {
        InitializeSpecialsColumns();
        shopGrp.gameObject.SetActive(true);
    }

    private void OnWarningWindowClose(bool _bool)
    {
        Instance.Close(null);
    }

    #endregion

    #region PRivates methods
    /// <summary>
    /// Swaps the black backdrop for the render-texture background and switches the scene camera
    /// off; CloseBlurbakcground switches the camera back on.
    /// </summary>
    private void OpenWithBlurBackground()
    {
        backgroundBlack.gameObject.SetActive(false);
        background.gameObject.SetActive(true);
        CameraBehaviour cameraBehaviour = CameraBehaviour.Instance;
		if (cameraBehaviour != null) {
			cameraBehaviour.ToggleCamera (false);
		}
		this.reclycling = background.imageRT.texture;
		background.WindowOpened (null);
    }

    private void CloseBlurbakcground()
    {
        background.DisableRenderTexture ();
		CameraBehaviour cameraBehaviour = CameraBehaviour.Instance;
		if (cameraBehaviour != null) {
			cameraBehaviour.ToggleCamera (true);
		}
    }

    /// <summary>
    /// The starter-pack column shows when a starter pack exists and it either allows multiple
    /// purchases or is not yet consumed. For example, a consumed pack with allowMultiplePurchases
    /// false stays hidden. The special-offer column shows when its consumeId is not yet in the
    /// consumed list or when repeat purchases are allowed.
    /// </summary>
    private void InitializeSpecialsColumns()
    {
        if (ShopOffersManager.ThereIsAStarterPack())
        {
            GameOffer starterPack = ShopOffersManager.Instance.GetStarterPack();

            if (starterPack.properties.allowMultiplePurchases || !GameFSM.gameData.isStarterPackConsumed)
            {
                starterPackColumn.gameObject.SetActive(true);
                starterPackColumn.Initialize(ShopOffersManager.Instance.GetStarterPack());
            }
            else
            {
                starterPackColumn.gameObject.SetActive(false);
            }

            
        }
        else
        {
            starterPackColumn.gameObject.SetActive(false);
        }

        if (ShopOffersManager.ThereIsASpecialOffer())
        {
            GameOffer lastSpecialOffer = ShopOffersManager.Instance.GetSpecialOffer();
           
            bool IAPWasPurchasedAtLeastOnce = GameFSM.gameData.specialOffersCampaingsIdConsumed.Contains(lastSpecialOffer.properties.consumeId);

            if (!IAPWasPurchasedAtLeastOnce || lastSpecialOffer.properties.allowMultiplePurchases)
            {
                specialOfferColumn.gameObject.SetActive(true);
                specialOfferColumn.Initialize(lastSpecialOffer);
            }
            else
            {
                specialOfferColumn.gameObject.SetActive(false);
            }

        }
        else
        {
            specialOfferColumn.gameObject.SetActive(false);
        }
    }
    #endregion
}
