using UnityEngine;

/// <summary>
/// The city's HUD, which opens the city's windows.
/// </summary>
public class CityHud : MonoBehaviour
{
	public static CityHud Instance { get; private set; }

	public PendingRewardsWindow pendingRewardsWindow;

	// The buildings' windows: a residence's hire window, the forge with its pick lists, covering
	// missing resources with hard coins, and the error messages.
	public FENLAREXGladiatorHireWindow gladiatorHireWindow;
	public FENLAREXForgeWindow forgeWindow;
	public FENLAREXForgeMainItemWindow forgeMainItemWindow;
	public FENLAREXForgeItemForgedWindow forgeSecondaryItemWindow;
	public FENLAREXBuyHardWindow buyHardWindow;
	public ErrorMessageManager errorMessageManager;
	// The store's buttons: the shop, VIP and hard coins buttons open the shop on their page, in the
	// store that the remote settings pick; the offer buttons (the second is the special offer's, as
	// the HUD's prefab sets it) show the offers loaded at the start and open them.
	public RebornButton shopButton;
	public RebornButton vipButton;
	public RebornButton gemsButton;
	public GameOffersButton starterPackButton;
	public GameOffersButton specialOfferButton;
	// The question asked before leaving the game (the back key).
	public YesNoWindow yesNoWindow;

	// The merchant's windows: the rewards of its chests, the VIP advert of its free chest, the season
	// event's merchant and the event offers; and the resources bar, of which a window may show only
	// some resources.
	public MerchantRewardsWindow merchantRewardsWindow;
	public FreeChestForVIPAdvertWindow freeChestForVIPAdvertWindow;
	public SeasonEventMerchantWindow seasonEventMerchantWindow;
	public EventOffersWindow eventOffersWindow;
	public EventOffersCityButton eventOffersCityButton;
	public GameObject resourcesHud;
	public MerchantResourcesBarUpdate[] resourceBars;

	private void Awake()
	{
		Instance = this;
		forgeMainItemWindow.forgeWindow = forgeWindow;
		shopButton.OnClickEvent += _source => ShopManager.Instance.OpenShopWindows(ShopOpenModes.REGULAR, "CityHud");
		vipButton.OnClickEvent += _source => ShopManager.Instance.OpenShopWindows(ShopOpenModes.VIP, "CityHud");
		gemsButton.OnClickEvent += _source => ShopManager.Instance.OpenShopWindows(ShopOpenModes.GEMS, "CityHud");
		JsonUtility.FromJsonOverwrite("{\"typeOfOffer\":\"SpecialOffer\"}", specialOfferButton);
		starterPackButton.Initialize();
		specialOfferButton.Initialize();
	}

	private void OnDestroy()
	{
		if (Instance == this)
			Instance = null;
	}

	public void OpenPendingRewardsWindow(RewardsRegistry _rewardsRegistry)
	{
		pendingRewardsWindow.Open(_rewardsRegistry);
	}

	public void OpenGladiatorHireWindow(GladiatorResidence _residence)
	{
		gladiatorHireWindow.myBuilding = _residence;
		gladiatorHireWindow.Open();
	}

	public void OpenForgeWindow(Forge _forge)
	{
		forgeWindow.Open(_forge);
	}

	public void OpenMerchantsRewardsWindow(RewardsRegistry _rewardsRegistry, string _chestPath)
	{
		merchantRewardsWindow.Open(_rewardsRegistry, _chestPath);
	}

	/// <summary>
	/// Shows only the given resources in the resources bar.
	/// </summary>
	public void EnableSpecificResources(params ResourceTypes[] _types)
	{
		MerchantResourcesBarUpdate.ShowOnly(resourceBars, _types);
	}

	public void RestoreResources()
	{
		MerchantResourcesBarUpdate.ShowOnly(resourceBars, null);
	}

	public void DisableResourcesHud()
	{
		resourcesHud.SetActive(false);
	}

	public void ActivateResourcesHud()
	{
		resourcesHud.SetActive(true);
	}

	// The statues, the inbox, the social links and the gifts: their windows, and the HUD's buttons that
	// open the statues, the inbox and the social links. Messages to show on arrival open as the city
	// starts.
	public StatueInventoryWindow statueInventoryWindow;
	public StatueRedeemWindow statueRedeemWindow;
	public GladiatorPresentationWindow gladiatorPresentationWindow;
	public WriteTextWindow writeTextWindow;
	public OnlineMessagesListWindow onlineMessagesListWindow;
	public FENLAREXSocialWindow socialWindow;
	public PendingGiftRewardsWindow pendingGiftRewardsWindow;
	public Camera hudCamera;
	public RebornButton statuesButton;
	public RebornButton messagesButton;
	public RebornButton socialButton;

	private void Start()
	{
		statuesButton.OnClickEvent += _source => statueInventoryWindow.Open();
		messagesButton.OnClickEvent += _source => onlineMessagesListWindow.Open();
		socialButton.OnClickEvent += _source => socialWindow.Open();
		liveEventButton.OnClickEvent += _source => OpenLiveEventScreen();
		seasonMerchantButton.OnClickEvent += _source => seasonEventMerchantWindow.Open();

		OnlineMessagesController.Instance.ProcessAndRetrieveNewOnlineMessages();
		foreach (OnlineMessage message in GameFSM.gameData.GetOnlineMessagesLog().FindAll(_message => _message.hasToShowAutomatically))
		{
			onlineMessagesListWindow.Open(message);
		}
	}

	public void OpenPendingGiftsRewardsWindow(RewardsRegistry _rewardsRegistry)
	{
		pendingGiftRewardsWindow.Open(_rewardsRegistry);
	}

	public void OpenGladiatorPresentationWindow(FighterData _data, bool _alreadyInCity, StatueSO _statue, bool _consumeStatue = true, bool _showStatue = true, bool _askName = true)
	{
		gladiatorPresentationWindow.Open(_data, _alreadyInCity, _statue, _consumeStatue, _showStatue, _askName);
	}

	public WriteTextWindow OpenWriteTextWindow(string _text, string _titleKey, int _maxLength)
	{
		writeTextWindow.Open(_text, _titleKey, _maxLength);
		return writeTextWindow;
	}

	// The live event screen: its modules show the current event, and a season event (random
	// daily combats) its combat frame. Its button shows while the event runs, and the season merchant's
	// while a season event with a carnival runs.
	public RebornButton liveEventButton;
	public RebornButton seasonMerchantButton;
	public SinglePlayerEventTitleModule liveEventTitle;
	public SinglePlayerEventExperienceMultiplierModule liveEventXp;
	public SinglePlayerEventLivesModule liveEventLives;
	public SinglePlayerEventRewardsScrollModule liveEventRewards;
	public SeasonCombatWindowFrame seasonCombatFrame;

	private void Update()
	{
		SerializableLiveEvent liveEvent = LiveEventManager.Instance.currentEvent;
		bool running = liveEvent != null && liveEvent.HasStarted() && !liveEvent.HasFinished();
		liveEventButton.gameObject.SetActive(running);
		seasonMerchantButton.gameObject.SetActive(running && liveEvent.GetLiveMatches() is SerializableLiveMatchesRandom && liveEvent.GetCarnival() != null);
	}

	public void OpenLiveEventScreen()
	{
		SerializableLiveEvent liveEvent = LiveEventManager.Instance.currentEvent;
		liveEventTitle.Initialize(liveEvent);
		liveEventXp.Initialize(liveEvent);
		liveEventLives.Initialize(liveEvent);
		liveEventRewards.Initialize(liveEvent);
		bool season = liveEvent.GetLiveMatches() is SerializableLiveMatchesRandom;
		seasonCombatFrame.gameObject.SetActive(season);
		if (season)
		{
			seasonCombatFrame.Initialize(liveEvent.GetChainedMatch(), liveEvent, liveEvent.GetEventDataID());
		}
	}
}
