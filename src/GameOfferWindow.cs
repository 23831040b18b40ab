/*
 * Shows an offer on one of several layout pages and sells its tiers through the store. Open
 * records the offer and the shop, picks a page from the offer's window layout and hides the tier
 * buttons that have no in-app id. A tier click stores the offer's ids and the tier's content in
 * ShopOffersManager and then asks ShopManager to buy the in-app item. When ShopManager reports an
 * offer purchase, OnPurchase turns that stored content into a reward and hands it to the city HUD.
 * The button and purchase handlers are attached only while the object is enabled.
 */
using UnityEngine;

/// <summary>
/// The window of an offer (the starter pack or the weekly special offer): the page that fits its
/// layout and a buy button per tier. A tier bought through the store (which marks the offer consumed)
/// gives its contents as a pending gift.
/// </summary>
public class GameOfferWindow : MonoBehaviour
{
	/// <summary>
	/// Chest path given with the bought content when OnPurchase creates the reward.
	/// </summary>
	private const string OFFER_CHEST_PATH = "Gift_Chest";

	/// <summary>
	/// Pages picked by GetLayout; only the opened one is kept in currentLayout, so Close knows
	/// which page to shut.
	/// </summary>
	public GameOfferWindowLayoutBase statueLayout;
	public GameOfferWindowLayoutBase threeOffersLayout;
	public GameOfferWindowLayoutBase specialOffer;
	public GameOfferWindowLayoutBase threeOffersScrollLayout;
	public GameOfferWindowUnlockClassOfferLayout unlockClassLayout;

	public RebornButton closeButton;
	public RebornButton tier1Button;
	public RebornButton tier2Button;
	public RebornButton tier3Button;

	/// <summary>
	/// Set by Open and read by the tier handlers, so Open must run before any tier button is
	/// clicked.
	/// </summary>
	private GameOffer currentOffer;
	private GameOfferWindowLayoutBase currentLayout;
	/// <summary>
	/// Decides in OnCloseClicked whether only the store's offer window closes or the whole shop
	/// closes.
	/// </summary>
	private bool openFromStore;
	private GladiatorShopWindows shop;

	private void OnEnable()
	{
		closeButton.OnClickEvent += OnCloseClicked;
		tier1Button.OnClickEvent += OnTier1Clicked;
		tier2Button.OnClickEvent += OnTier2Clicked;
		tier3Button.OnClickEvent += OnTier3Clicked;
		// Purchase results are heard only if the store manager exists when the window is enabled;
		// OnDisable removes the same handler.
		if (ShopManager.Instance != null)
		{
			ShopManager.Instance.OnGHPurchaseSuccesfull += OnPurchase;
		}
	}

	private void OnDisable()
	{
		closeButton.OnClickEvent -= OnCloseClicked;
		tier1Button.OnClickEvent -= OnTier1Clicked;
		tier2Button.OnClickEvent -= OnTier2Clicked;
		tier3Button.OnClickEvent -= OnTier3Clicked;
		if (ShopManager.Instance != null)
		{
			ShopManager.Instance.OnGHPurchaseSuccesfull -= OnPurchase;
		}
	}

	public void Open(GameOffer _offer, string _titleKey, bool _openFromStore, GladiatorShopWindows _shop)
	{
		currentOffer = _offer;
		openFromStore = _openFromStore;
		shop = _shop;
		gameObject.SetActive(true);
		currentLayout = GetLayout(_offer.content.windowLayout);
		currentLayout.Open(_offer, _titleKey, _openFromStore);
		// Tiers 2 and 3 show only when the offer has an in-app id for them; the tier 1 button is
		// left as it was.
		tier2Button.gameObject.SetActive(!string.IsNullOrEmpty(_offer.properties.inApp2Id));
		tier3Button.gameObject.SetActive(!string.IsNullOrEmpty(_offer.properties.inApp3Id));
	}

	public void Close()
	{
		// Null before any Open and after a Close, so a second Close only hides the window.
		if (currentLayout != null)
		{
			currentLayout.Close();
			currentLayout = null;
		}
		gameObject.SetActive(false);
	}

	private GameOfferWindowLayoutBase GetLayout(GameOfferContent.GameOffersWindowLayout _layout)
	{
		switch (_layout)
		{
			// Both highlighted statue layouts share one page, and any value not listed below falls
			// back to the special offer page.
			case GameOfferContent.GameOffersWindowLayout.HIGHLITEDSTATUECONTENT:
			case GameOfferContent.GameOffersWindowLayout.HIGHLITEDSTATUEBOOSTER:
				return statueLayout;
			case GameOfferContent.GameOffersWindowLayout.THREEOFFERS:
				return threeOffersLayout;
			case GameOfferContent.GameOffersWindowLayout.THREEOFFERSCROLL:
				return threeOffersScrollLayout;
			case GameOfferContent.GameOffersWindowLayout.UNLOCKCLASS:
				return unlockClassLayout;
			default:
				return specialOffer;
		}
	}

	private void OnCloseClicked(GameObject _source)
	{
		Close();
		if (openFromStore)
		{
			shop.CloseOfferWindow();
		}
		else if (shop != null)
		{
			shop.Close();
		}
	}

	private void OnTier1Clicked(GameObject _source)
	{
		Buy(currentOffer.properties.inApp1Id, currentOffer.content.offer1);
	}

	private void OnTier2Clicked(GameObject _source)
	{
		Buy(currentOffer.properties.inApp2Id, currentOffer.content.offer2);
	}

	private void OnTier3Clicked(GameObject _source)
	{
		Buy(currentOffer.properties.inApp3Id, currentOffer.content.offer3);
	}

	/// <summary>
	/// The offers manager keeps what is being bought, so the store's answer can give it.
	/// </summary>
	private void Buy(string _inAppId, ChestReward.ChestRewardInfo _tier)
	{
		// These calls must come before the store call, because OnPurchase later reads the content
		// back from the same manager.
		ShopOffersManager.Instance.SetBoughtOfferId(currentOffer.properties.id);
		ShopOffersManager.Instance.SetConsumeOfferId(currentOffer.properties.consumeId);
		ShopOffersManager.Instance.SetBoughtOfferContent(_tier);
		ShopManager.Instance.GetItemFromId(_inAppId).Buy();
	}

	private void OnPurchase(BravoShopItem _item, bool _isValid, string _receipt, string _signature, string _transactionId, InAppValidator.ValidationResponses _response)
	{
		// Skips purchases that are not offers, and those that arrive before this window has opened
		// any offer.
		if (!_item.isOffer || currentOffer == null)
		{
			return;
		}

		// The content comes from the offers manager, not from currentOffer, so the reward matches
		// the tier last passed to Buy.
		RewardsRegistry reward = ((FENLAREXShopManager)ShopManager.Instance).CreateReward(ShopOffersManager.Instance.GetBoughtOfferContent(), OFFER_CHEST_PATH);
		Close();
		// The window closes even when there is no city HUD; the reward window opens only when one
		// exists.
		if (CityHud.Instance != null)
		{
			CityHud.Instance.OpenPendingRewardsWindow(reward);
		}
	}
}
