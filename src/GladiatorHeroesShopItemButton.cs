/*
 * Binds one BravoShopItem to a buy button and its price, name and reward labels. OnEnable hooks
 * the button click to Buy and ShopManager's purchase-success event to ItemPurchase; OnDisable
 * removes both, along with the item's status-change handler. Init or ChangeItem runs Initialize,
 * which sets the button's enabled state, subscribes to status changes and fills the labels; later
 * status changes re-enable the button and refresh the labels. Subscription items open the
 * subscription window instead of buying directly, and a matching purchase raises
 * OnPurchaseSuccesfull.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;

public class GladiatorHeroesShopItemButton : MonoBehaviour {

    public BravoShopItem shopItem;
    public RebornButton buyButton;
    /// <summary>
    /// Read by Active: when set, an already purchased item is not reactivated.
    /// </summary>
    public bool disabledIfBuyed;
    /// <summary>
    /// When set, Initialize hides the whole object for any subscription item; no platform is tested
    /// here.
    /// </summary>
    public bool disabledSubscriptionsInAndroid;
    public Text priceText;
    public Text nameText;
    public Text rewardText;
    [SerializeField]
    protected Image offerSp;

    public delegate void PurchaseSuccesfull();
    /// <summary>
    /// Raised by ItemPurchase for purchases of this button's item.
    /// </summary>
    public event PurchaseSuccesfull OnPurchaseSuccesfull;

    public virtual void Init()
    {
        Initialize();
    }

    protected virtual void OnEnable()
    {
        buyButton.OnClickEvent += Buy;

        if (ShopManager.Instance != null)
        {
            // Subscribed only if ShopManager exists when the button is enabled; otherwise
            // ItemPurchase isn't called during this enable cycle.
            ShopManager.Instance.OnGHPurchaseSuccesfull += ItemPurchase;
        }
    }
    void OnDisable()
    {
        buyButton.OnClickEvent -= Buy;

        if (ShopManager.Instance != null)
        {
            ShopManager.Instance.OnGHPurchaseSuccesfull -= ItemPurchase;

            if (shopItem != null)
            {
                shopItem.OnStatusChangeEvent -= ShopItemStatusChange;
            }
        }
    }

    /// <summary>
    /// Swaps the serialized item for ShopManager's item with the same product id on the current
    /// store platform; if none is found, shopItem becomes null and only a log is written.
    /// </summary>
    void SetShopItem()
    {
        BravoShopItem.ShopItemStore platform = ShopManager.Instance.GetStorePlatform();
        string productId = shopItem.GetProductId(ShopManager.Instance.GetStorePlatform());
        shopItem = ShopManager.Instance.SearchItem(productId, platform);

        if (shopItem == null)
        {
            LogManager.Log("ShopItem is NULL");
            return;
        }
    }

    void Initialize()
    {
        // The subscription check runs before the null warning, so hidden subscription buttons skip
        // all setup.
        if (disabledSubscriptionsInAndroid && shopItem != null && shopItem.isSubcription)
        {
            gameObject.SetActive(false);
            return;
        }

        if (shopItem == null)
        {
            LogManager.LogWarning("Shop item not valid.");
            return;
        }

        if (shopItem.CanBePurchased())
        {
            buyButton.enabled = true;
        }
        else
        {
            buyButton.enabled = false;
        }

        // Added on every Initialize call and removed in OnDisable.
        shopItem.OnStatusChangeEvent += ShopItemStatusChange;
        SetPriceAndText();
    }

    public virtual void Buy(GameObject _source)
    {
        if (shopItem.isSubcription)
        {
            // The button's own name is the default source. With a window open, the topmost
            // window's name plus the suffix is used, so a window named "Shop" gives "ShopVIP
            // SUBSCRIPTION".
            string sourceWindowName = name;

            if (FENLAREXWindow.GetOpenedWindows() > 0)
            {
                FENLAREXWindow currentOpenedWindow = FENLAREXWindow.GetCurrentOpenedWindow();

                if (currentOpenedWindow != null)
                {
                    sourceWindowName = currentOpenedWindow.name;
                }

                sourceWindowName += "VIP SUBSCRIPTION";
            }

            GladiatorShopWindows.Instance.OpenSubscriptionWindow(sourceWindowName, true);
        }
        else
        {
            shopItem.Buy();
        }
    }

    void ShopItemStatusChange(bool _status)
    {
        // A false status disables the button but leaves the labels as they were.
        buyButton.enabled = _status;

        if (_status)
        {
            SetPriceAndText();
        }
    }

    public virtual void ItemPurchase(BravoShopItem _item, bool _isValid, string _receipt, string _signature, string _transactionId, InAppValidator.ValidationResponses validationResponse)
    {
        // Matching is by inGameItemName only; the validation arguments are not read here.
        if (_item.inGameItemName == shopItem.inGameItemName && OnPurchaseSuccesfull != null)
        {
            OnPurchaseSuccesfull();
        }
    }

    public void ChangeItem(BravoShopItem _item)
    {
        shopItem = _item;
        Initialize();
    }

    public bool CanBePurchased()
    {
        return shopItem.CanBePurchased();
    }

    public virtual bool IsPurchased()
    {
        return shopItem.IsPurchased();
    }

    public void Active()
    {
        // Activates unless disabledIfBuyed is set and the item is already purchased; this method
        // never deactivates the object.
        if (!disabledIfBuyed || (disabledIfBuyed && !IsPurchased()))
        {
            gameObject.SetActive(true);
        }
    }

    void SetPriceAndText()
    {
        // Every label, not only the price, depends on priceText being assigned.
        if (priceText != null && shopItem != null)
        {
            string productId = shopItem.GetProductId(ShopManager.Instance.GetStorePlatform());
            Product product = ShopManager.Instance.GetShopInfoProductById(productId);

            if (product == null)
            {
                // "---" is shown when the store has no product for this id.
                priceText.text = "---";
            }
            else
            {
                priceText.text = product.metadata.localizedPriceString;
                RebornLocalizationExt.ArabicFix(priceText);
            }

            if (shopItem.isSubcription)
            {
                // Subscriptions append the localized month, for example "4.99 / month".
                priceText.text = string.Format("{0} / {1}", priceText.text, RebornLocalization.Get("_MONTH"));
                RebornLocalizationExt.ArabicFix(priceText);
            }

            if (nameText != null)
            {
                nameText.text = RebornLocalization.Get(shopItem.inGameItemName);
                RebornLocalizationExt.ArabicFix(nameText);
            }

            if (rewardText != null && !shopItem.isSubcription)
            {
                // Shows the coin count from GetQuantityByID; for example, "hardCoinPack1" shows
                // 1200 when the FENLAREX shop manager is the active one.
                rewardText.text = ShopManager.Instance.GetQuantityByID(shopItem.inGameItemName).ToString();
            }

            if (offerSp != null)
            {
                // The badge is hidden first and shown only for offer items, so a reused button
                // doesn't keep a stale badge.
                offerSp.gameObject.SetActive(false);

                if (shopItem.isOffer)
                {
                    offerSp.gameObject.SetActive(true);
                }
            }
        }
    }
}
