/*
 * Runs the tabbed shop window as a lazily found singleton that survives scene loads. Init hides
 * the window, every content panel and every tab highlight. Open refreshes whether the offers tab
 * is shown, turns on the shop camera and background button, then calls ChangeState. ChangeState
 * and CloseState share currentState: the old content is closed and the state reset to NONE, then
 * one state method opens its content, highlights its tab and sets the new state. Close and tab
 * clicks arrive through handlers wired in OnEnable, and a confirmation dialog buys a subscription
 * when accepted.
 */
using BraveCore.TimeHandle;
using System;
using System.Collections.Generic;
using UnityEngine;

public class GladiatorOffersShopWindows : MonoBehaviour
{
    /// <summary>
    /// Localization keys for the subscription confirmation dialog's title, body and buttons.
    /// </summary>
    const string CONFIRM_SUBSCRIPTION_TITLE_KEY = "CONFIRM_SUBSCRIPTION_TITLE";
    const string CONFIRM_SUBSCRIPTION_BODY_ITUNES_KEY = "CONFIRM_SUBSCRIPTION_BODY_ITUNES";
    const string CONFIRM_SUBSCRIPTION_BODY_GOOGLE_KEY = "CONFIRM_SUBSCRIPTION_BODY_GOOGLE";
    const string SUBSCRIBE_KEY = "_SUBSCRIBE";
    const string CANCEL_KEY = "_CANCEL";

    /// <summary>
    /// Tab names reported to EventTracker.TabViewed when a state opens; VIP has no name here, so
    /// opening it reports no tab view.
    /// </summary>
    const string GET_GLAD_TAB_NAME = "GetGlads";
    const string BOOST_GLAD_TAB_NAME = "Boost";
    const string CUSTOMIZATION_TAB_NAME = "Customization";
    const string FORGE_TAB_NAME = "Forge";
    const string CONSUMABLE_TAB_NAME = "Consumable";
    const string HARDCOINS_TAB_NAME = "Hardcoin";
    const string OFFERS_TAB_NAME = "Offers";

    /// <summary>
    /// NONE means no content panel is open; CloseState sets it after every close.
    /// </summary>
    public enum WindowStates
    {
        NONE, GETGLADIATOR, BOOSTGLADIATOR, HARDCOINS, VIP, CUSTOMIZATION, CONSUMABLES, FORGE, OFFERS
    }

    [SerializeField]
    private List<GladiatorHeroesShopItemButton> m_shopItemButtons;

    [SerializeField]
    private RebornButton m_closeButton;
    [SerializeField]
	private RebornButton m_backgroundButton;
    [SerializeField]
    private GameObject m_shopCamera;
    [SerializeField]
	private RenderTextureBackground m_background;

    [SerializeField]
    private GetNewFighterContent m_getNewFighterContent;
    [SerializeField]
    private BoostFighterContent m_boostFighterContent;
    [SerializeField]
    private HardCoinsContent m_hardCoinsContent;
    [SerializeField]
    private VipContent m_vipContent;
    [SerializeField]
    private CustomizeContent m_customizeContent;
    [SerializeField]
    private ConsumablesContent m_consumablesContent;
    [SerializeField]
    private ForgeContent m_forgeContent;
    [SerializeField]
    private GameOfferWindow m_offersContent;

    [SerializeField]
    private YesNoWindow m_subscriptionConfirmationWindow;

    /// <summary>
    /// Each tab reports the state it opens through GetStateToInvoke, and the tab lookups below
    /// match on that state.
    /// </summary>
    [SerializeField]
    private List<GladiatorOffersWindowTap> m_taps = new List<GladiatorOffersWindowTap>();
    [SerializeField]
    private GladiatorNewOffersSO m_offersSo;

    /// <summary>
    /// Set by CheckOffersStatus only when a special offer exists, and handed to the offers panel in
    /// OffersState.
    /// </summary>
    private GameOffer m_currentOffer;

    /// <summary>
    /// Starts as NONE, the enum's first value, and gates ChangeState's early return.
    /// </summary>
    private WindowStates currentState;

    private static GladiatorOffersShopWindows instance;
    public static GladiatorOffersShopWindows Instance
    {
        get
        {
            // FindObjectOfType skips inactive objects, so once Init has deactivated the window,
            // lookup depends on instance already being set; if nothing is found, an error is
            // logged and null is returned.
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(GladiatorOffersShopWindows)) as GladiatorOffersShopWindows;
            }

            if (instance == null)
            {
                LogManager.LogError("[GladiatorOffersShopWindows] Instance is NULL.");
            }

            return instance;
        }
        private set { instance = value; }
    }

    public void Init()
    {
        // An existing instance is kept, so a second window calling Init doesn't take over the
        // singleton.
        if (instance == null)
        {
            Instance = this;
        }

        // The window object is kept across scene loads, then hidden until Open is called.
        DontDestroyOnLoad(this);

        gameObject.SetActive(false);

        m_getNewFighterContent.gameObject.SetActive(false);
        m_boostFighterContent.gameObject.SetActive(false);
        m_hardCoinsContent.gameObject.SetActive(false);
        m_vipContent.gameObject.SetActive(false);
        m_customizeContent.gameObject.SetActive(false);
        m_consumablesContent.gameObject.SetActive(false);
        m_forgeContent.gameObject.SetActive(false);

        // The offers panel is hidden like the others and is also handled separately in OffersState
        // and CloseState.
        m_offersContent.gameObject.SetActive(false);

        AllTapsOff();
    }

    public void Open(WindowStates state = WindowStates.GETGLADIATOR)
    {
        // Offer tab visibility is refreshed before switching state, so a consumed or expired offer
        // loses its tab on each open.
        CheckOffersStatus();

        m_shopCamera.gameObject.SetActive(true);
        m_backgroundButton.gameObject.SetActive(true);
        gameObject.SetActive(true);

        // This works after Close because CloseState left currentState as NONE; calling Open with
        // the state already shown doesn't reopen its content.
        ChangeState(state);
    }

    /// <summary>
    /// Wraps Close with the signature used by the background button's click event.
    /// </summary>
    public void CloseAll(GameObject _target = null)
    {
        Close(_target);
    }

    public virtual void Close(GameObject _target = null)
    {
        m_shopCamera.gameObject.SetActive(false);
        CloseBlurbakcground();
        m_backgroundButton.gameObject.SetActive(false);
        // The confirmation dialog is closed too, so it cannot stay open behind a hidden shop.
        m_subscriptionConfirmationWindow.Close(false);

        // Closes the current panel and resets currentState to NONE before the object is
        // deactivated, which runs OnDisable and unhooks the button and tab handlers.
        CloseState(currentState);
        gameObject.SetActive(false);
    }

    public void OpenSubscriptionConfirmationWindow(BravoShopItem _item)
    {
        // The title is passed as a key, while the body is localized here with the product's
        // localized price as its argument; the Google body key is used on every platform.
        string title = CONFIRM_SUBSCRIPTION_TITLE_KEY;
        string body = null;
        string productId = _item.GetProductId(ShopManager.Instance.GetStorePlatform());
        // The product must exist in the store info, since its price is read on the next line.
        UnityEngine.Purchasing.Product product = ShopManager.Instance.GetShopInfoProductById(productId);

        body = RebornLocalization.Get(CONFIRM_SUBSCRIPTION_BODY_GOOGLE_KEY, new string[] { product.metadata.localizedPriceString });

        CustomLocalization subscribeText = m_subscriptionConfirmationWindow.yesButton.GetComponentInChildren<CustomLocalization>();
        subscribeText.SetKey(SUBSCRIBE_KEY);
        CustomLocalization cancelText = m_subscriptionConfirmationWindow.noButton.GetComponentInChildren<CustomLocalization>();
        cancelText.SetKey(CANCEL_KEY);

        // Only a yes answer starts the purchase; a no just closes the dialog.
        m_subscriptionConfirmationWindow.Open(
            (bool _subscribe) =>
            {
                if (_subscribe)
                {
                    _item.Buy();
                }
            },
            title,
            body,
            true
        );
    }

    public GladiatorOfferStructure GetOfferFromType(NewOffers offer)
    {
        return m_offersSo.GetOffer(offer);
    }

    /// <summary>
    /// Handlers live only while the window is active, so a closed shop receives no clicks.
    /// </summary>
    void OnEnable()
    {
        m_backgroundButton.OnClickEvent += CloseAll;
        m_closeButton.OnClickEvent += Close;

        for (int i = 0; i < m_taps.Count; i++)
        {
            m_taps[i].OnTapClicked += OnTapClicked;
        }
    }

    void OnDisable()
    {
        m_backgroundButton.OnClickEvent -= CloseAll;
        m_closeButton.OnClickEvent -= Close;

        for (int i = 0; i < m_taps.Count; i++)
        {
            m_taps[i].OnTapClicked -= OnTapClicked;
        }
    }

    void OnDestroy()
    {
        // Clears the static reference so the next Instance access searches again.
        instance = null;
    }

    /// <summary>
    /// Turns off the render-texture background and turns the main camera back on through
    /// CameraBehaviour when one exists.
    /// </summary>
    void CloseBlurbakcground()
    {
        m_background.DisableRenderTexture();

        CameraBehaviour cameraBehaviour = CameraBehaviour.Instance;

        if (cameraBehaviour != null)
        {
            cameraBehaviour.ToggleCamera(true);
        }
    }

    /// <summary>
    /// ToggleTap only changes the highlight, whereas EnableOfferTap and DisableOfferTap show or
    /// hide the offers tab object itself.
    /// </summary>
    void AllTapsOff()
    {
        for (int i = 0; i < m_taps.Count; i++)
        {
            m_taps[i].ToggleTap(false);
        }
    }

    void EnableOfferTap()
    {
        for (int i = 0; i < m_taps.Count; i++)
        {
            if (m_taps[i].GetStateToInvoke() == WindowStates.OFFERS)
            {
                m_taps[i].gameObject.SetActive(true);
            }
        }
    }

    void DisableOfferTap()
    {
        for (int i = 0; i < m_taps.Count; i++)
        {
            if (m_taps[i].GetStateToInvoke() == WindowStates.OFFERS)
            {
                m_taps[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Highlights the first tab whose state matches and stops.
    /// </summary>
    void ToggleSelectedTap(WindowStates _state)
    {
        for (int i = 0; i < m_taps.Count; i++)
        {
            if (m_taps[i].GetStateToInvoke() == _state)
            {
                m_taps[i].ToggleTap(true);
                break;
            }
        }
    }

    void CheckOffersStatus()
    {
        if (ShopOffersManager.ThereIsASpecialOffer())
        {
            m_currentOffer = ShopOffersManager.Instance.GetSpecialOffer();
            bool isOfferConsumed = GameFSM.gameData.specialOffersCampaingsIdConsumed.Contains(m_currentOffer.properties.consumeId);

            // The tab is hidden when the offer allows only one purchase and its consume id is
            // already recorded, the id that DoSpecialOfferPurchaseActions adds.
            if (!m_currentOffer.properties.allowMultiplePurchases && isOfferConsumed)
            {
                DisableOfferTap();
            }
            else
            {
                EnableOfferTap();
            }

            // Expiry is measured against server time and applied after the consumption check, so
            // it overrides it: an offer expiring at 10:00 checked at 10:05 gives -300 seconds and
            // hides the tab even when unconsumed.
            double secondsToExpireOffer = (m_currentOffer.properties.expireDate - TimeManager.Instance.GetServerTime()).TotalSeconds;

            if (secondsToExpireOffer < 0.0)
            {
                DisableOfferTap();
            }
        }
        else
        {
            // With no special offer the tab is hidden and m_currentOffer keeps its earlier value.
            DisableOfferTap();
        }
    }

    public void ChangeState(WindowStates state)
    {
        // Reselecting the shown state does nothing, so clicking the active tab doesn't reload its
        // content.
        if (currentState == state)
        {
            return;
        }

        // Closing first resets currentState to NONE, and each state method below sets it again; a
        // NONE request hits the default case and leaves the window with no panel open.
        CloseState(currentState);
        AllTapsOff();

        switch (state)
        {
            case WindowStates.GETGLADIATOR:
                ChangeTab(GET_GLAD_TAB_NAME);
                GetGladiatorState();
                break;
            case WindowStates.BOOSTGLADIATOR:
                ChangeTab(BOOST_GLAD_TAB_NAME);
                BoostGladiatorState();
                break;
            case WindowStates.HARDCOINS:
                ChangeTab(HARDCOINS_TAB_NAME);
                HardCoinsState();
                break;
            case WindowStates.VIP:
                // No ChangeTab call here, so VIP opens without a tab view event.
                VipState();
                break;
            case WindowStates.CUSTOMIZATION:
                ChangeTab(CUSTOMIZATION_TAB_NAME);
                CustomizationState();
                break;
            case WindowStates.CONSUMABLES:
                ChangeTab(CONSUMABLE_TAB_NAME);
                ConsumablesState();
                break;
            case WindowStates.FORGE:
                ChangeTab(FORGE_TAB_NAME);
                ForgeState();
                break;
            case WindowStates.OFFERS:
                ChangeTab(OFFERS_TAB_NAME);
                OffersState();
                break;
            default:
                break;
        }
    }

    void GetGladiatorState()
    {
        currentState = WindowStates.GETGLADIATOR;
        ToggleSelectedTap(WindowStates.GETGLADIATOR);
        m_getNewFighterContent.Open();
    }

    void BoostGladiatorState()
    {
        currentState = WindowStates.BOOSTGLADIATOR;
        ToggleSelectedTap(WindowStates.BOOSTGLADIATOR);
        m_boostFighterContent.Open();
    }

    void HardCoinsState()
    {
        currentState = WindowStates.HARDCOINS;
        ToggleSelectedTap(WindowStates.HARDCOINS);
        m_hardCoinsContent.Open();
    }

    void VipState()
    {
        currentState = WindowStates.VIP;
        m_vipContent.Open();
        ToggleSelectedTap(WindowStates.VIP);
    }

    void CustomizationState()
    {
        currentState = WindowStates.CUSTOMIZATION;
        ToggleSelectedTap(WindowStates.CUSTOMIZATION);
        m_customizeContent.Open();
    }

    void ConsumablesState()
    {
        currentState = WindowStates.CONSUMABLES;
        ToggleSelectedTap(WindowStates.CONSUMABLES);
        m_consumablesContent.Open();
    }

    void ForgeState()
    {
        currentState = WindowStates.FORGE;
        ToggleSelectedTap(WindowStates.FORGE);
        m_forgeContent.Open();
    }

    void OffersState()
    {
        currentState = WindowStates.OFFERS;
        ToggleSelectedTap(WindowStates.OFFERS);
        // The offers panel is activated before Open and given the current offer with a fixed
        // "Special Offer" label.
        m_offersContent.gameObject.SetActive(true);
        m_offersContent.Open(m_currentOffer, "Special Offer", false, null);
    }

    void CloseState(WindowStates _state)
    {
        switch (_state)
        {
            case WindowStates.GETGLADIATOR:
                m_getNewFighterContent.Close();
                break;
            case WindowStates.BOOSTGLADIATOR:
                m_boostFighterContent.Close();
                break;
            case WindowStates.HARDCOINS:
                m_hardCoinsContent.Close();
                break;
            case WindowStates.VIP:
                m_vipContent.Close();
                break;
            case WindowStates.CUSTOMIZATION:
                m_customizeContent.Close();
                break;
            case WindowStates.CONSUMABLES:
                m_consumablesContent.Close();
                break;
            case WindowStates.FORGE:
                m_forgeContent.Close();
                break;
            case WindowStates.OFFERS:
                // Deactivated before Close, the reverse of the order in OffersState.
                m_offersContent.gameObject.SetActive(false);
                m_offersContent.Close();
                break;
            default:
                break;
        }

        currentState = WindowStates.NONE;
    }

    /// <summary>
    /// Only reports the tab view; content switching happens in the state methods.
    /// </summary>
    void ChangeTab(string name)
	{
		EventTracker.Instance.TabViewed( name );
	}

    /// <summary>
    /// Tab clicks go straight to ChangeState with the tab's own state.
    /// </summary>
    void OnTapClicked(WindowStates _state)
    {
        ChangeState(_state);
    }
}
