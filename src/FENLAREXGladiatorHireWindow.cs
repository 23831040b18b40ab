/*
 * Shows the gladiators available to hire at this window's building and lets the player pay to
 * renew that roster. Open fills the price icons and hire rows from city data, Update shows the
 * countdown of the building's first active hiring task, and Close saves and destroys the rows.
 * Both refresh buttons go through TryToRefresh, which either pays directly, sends the player to
 * the buy window with PaidWithHardCoins as its callback, or does nothing. Every successful payment
 * path, and a finished hiring task, ends in Refresh, which rebuilds the roster rows.
 */
using UnityEngine;
using System.Collections.Generic;
using Reborn.TaskManaging;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Class for the Hiring Window
/// </summary>
public class FENLAREXGladiatorHireWindow : FENLAREXGladiatorsActionWindow
{
    //------------------------------------------------------------
    // members
	public FighterHireInfo defaultInfo;
    public RebornButton refreshBtn;
    public RebornButton specialRefreshBtn;
    /// <summary>
    /// Fixed hard-coin surcharge added to the converted roster cost to price specialRefreshBtn.
    /// </summary>
    public int specialAddedCost;

    /// <summary>
    /// Hidden template that RefreshPrices clones once for each resource with a positive cost.
    /// </summary>
    public FENLAREXResourceIconPair defaultIconPair;
    /// <summary>
    /// Text for timer end hiring
    /// </summary>
    public Text refreshTimeTxt;

    public Text hardRefreshCostTxt;
    /// <summary>
    /// Shown only when no hire rows exist after RefreshGladiators.
    /// </summary>
    public Text noFightersAvailables;
    /// <summary>
    /// Hard-coin price computed by RefreshPrices; the special refresh in TryToRefresh charges
    /// exactly this amount.
    /// </summary>
    int specialCalculatedCost;


    public CustomLocalization upperText;
    /// <summary>
    /// Key the upper text has in the scene, cached in Awake so that Open can restore it after an
    /// error key was shown.
    /// </summary>
    string noErrorKey;

    //------------------------------------------------------------
    // properties
	public List<FighterHireInfo> fightersInfoArray = new List<FighterHireInfo>();
	/// <summary>
	/// Fighter objects spawned for the current roster; each one gets one hire row in
	/// fightersInfoArray.
	/// </summary>
	private List<CityFighter> cityFighters = new List<CityFighter>();
    /// <summary>
    /// Localized template with a [VALUE] placeholder; Open loads it before RefreshGladiators sets
    /// hiringTask, so Update never uses it unset.
    /// </summary>
    string refreshInStr;
    /// <summary>
    /// First active hiring task of this building, found in RefreshGladiators; while it is null,
    /// Update leaves the countdown text alone.
    /// </summary>
    Task<TaskTypes> hiringTask;

    /// <summary>
    /// Clones of defaultIconPair currently shown; RemovePrices destroys them before new ones are
    /// made.
    /// </summary>
    private List<FENLAREXResourceIconPair> prices = new List<FENLAREXResourceIconPair>();
    /// <summary>
    /// Last roster cost read from CityManager; the normal refresh charges it directly, and
    /// PaidWithHardCoins charges it again after the buy window.
    /// </summary>
    FENLAREXResourcesCollection[] refreshCosts;

    public delegate void InitializedHandler();
    public event InitializedHandler OnInitialize;

    protected override void Awake()
    {
        base.Awake();
        noErrorKey = upperText.key;
    }

    //------------------------------------------------------------
    // methods
    public override void Open(){
        base.Open();
        refreshInStr = RebornLocalization.Get("REFRESH_IN");
        RefreshPrices();
        RefreshGladiators();

        // A non-empty result is a localization key explaining why hiring is not possible, shown in
        // red; an empty result restores the default key in white.
        string result = CityManager.Instance.CanHireFighter();
        if (!string.IsNullOrEmpty(result))
        {
            upperText.SetKey(result);
            upperText.GetComponent<Text>().color = Color.red;
        }
        else
        {
            upperText.SetKey(noErrorKey);
            upperText.GetComponent<Text>().color = Color.white;
        }

        // Raised last, so listeners see the rows and prices already built.
        if (OnInitialize != null)
        {
            OnInitialize();
        }
	}

	protected override void OnEnable ()
	{
		base.OnEnable ();
		// Both buttons share one handler, which tells them apart by the clicked object.
		refreshBtn.OnClickEvent += TryToRefresh;
        specialRefreshBtn.OnClickEvent += TryToRefresh;
        TaskManager<TaskTypes>.Instance.OnTaskComplete += HandleOnTaskComplete;
	}

    protected override void OnDisable ()
	{
		base.OnDisable ();
		refreshBtn.OnClickEvent -= TryToRefresh;
        specialRefreshBtn.OnClickEvent -= TryToRefresh;
        // Unsubscribing is skipped when no TaskManager instance exists.
        if (TaskManager<TaskTypes>.Instance != null)
        {
            TaskManager<TaskTypes>.Instance.OnTaskComplete -= HandleOnTaskComplete;
        }
    }
	
	void Update ()
	{	
		// Rewrites the countdown every frame by putting the task's formatted remaining time in
		// place of [VALUE] in the template.
		if(hiringTask!=null)
			refreshTimeTxt.text = refreshInStr.Replace("[VALUE]",hiringTask.GetAutoFormatedDate());
	}
	
	public override void Close (bool _withAnimation)
	{		
        base.Close(_withAnimation);
        // The game is saved before the rows and fighters are destroyed.
        SaveGameManager.Instance.SaveGame();
        RemoveGladiators();
	}
    //------------------------------------------------------------
    // methods
    void RefreshPrices()
    {
        RemovePrices();
        // The template is active while cloning so the clones start active, and it is hidden again
        // afterwards.
        defaultIconPair.gameObject.SetActive(true);
        refreshCosts = CityManager.Instance.GetCostToRefreshFightersRoster();
        for (int i = 0; i < refreshCosts.Length; i++)
        {
            // Zero-quantity costs get no icon, though the whole array still goes into the
            // hard-coin conversion below.
            if (refreshCosts[i].quantity > 0)
            {
                FENLAREXResourcesCollection c = refreshCosts[i];
                FENLAREXResourceIconPair iconPair = Instantiate(defaultIconPair);
                iconPair.transform.SetParent(defaultIconPair.transform.parent, false);
                iconPair.SetWithQuantityCheck(c, FENLAREXResourcesManager.Instance.GetResourceIcon(c.type).sprite);
                prices.Add(iconPair);
            }
        }
        defaultIconPair.gameObject.SetActive(false);

        // Example: if the costs convert to 40 hard coins and specialAddedCost is 10, the special
        // button shows and charges 50.
        specialCalculatedCost = FENLAREXResourcesManager.Instance.ConvertToHardCoin(refreshCosts) + specialAddedCost;

        hardRefreshCostTxt.text = specialCalculatedCost.ToString();
    }

    void RemoveGladiators()
    {
        // Null entries, such as objects already destroyed, are skipped. Fighters are removed with
        // the deferred Destroy, while hire rows are closed first and then removed at once with
        // DestroyImmediate.
        foreach (var c in cityFighters)
        {
            if (c != null)
            {
                GameObject.Destroy(c.gameObject);
            }
        }
        cityFighters.Clear();

        foreach (var fit in fightersInfoArray)
        {
            if (fit == null) continue;
            fit.Close();
            DestroyImmediate(fit.gameObject);
        }

        fightersInfoArray.Clear();
    }

    void RemovePrices()
    {
        foreach (var p in prices)
        {
            GameObject.Destroy(p.gameObject);
        }
        prices.Clear();
    }

    void RefreshGladiators()
    {
        RemoveGladiators();
        // The template is kept active while rows are cloned from it and is hidden again at the
        // end.
        defaultInfo.gameObject.SetActive(true);

        // Get the first Casern
        hiringTask = TaskManager<TaskTypes>.Instance.GetFirstActiveTask(myBuilding, TaskTypes.HIRING);


        // Spawns one city fighter with the CITY and STATS prefabs for each entry in the saved hire
        // list.
        foreach (var fighter in GameFSM.gameData.fightersToHire)
        {
            GameObject fighterObj = FighterManager.Instance.InstantiateFighter(fighter, false, null, new FIGHTER_PREFABS[] { FIGHTER_PREFABS.CITY, FIGHTER_PREFABS.STATS });
            cityFighters.Add(fighterObj.GetComponent<CityFighter>());
        }

        // RemoveGladiators above empties this list, so the rows are rebuilt on every call, one per
        // fighter, sorted by name.
        if ( fightersInfoArray.Count == 0)
        {
            var sortedArray = SortGladiatorCollection(cityFighters.ToArray(), SORTING.NAME);

            foreach (var fighter in sortedArray)
            {
                var hireInfo = Instantiate(defaultInfo);
                hireInfo.name = "Hire " + fighter.Data.name;
                hireInfo.transform.SetParent(defaultInfo.transform.parent, false);
                // The cast yields null when the building is not a GladiatorResidence.
                hireInfo.Initialize(myBuilding as GladiatorResidence, fighter);

                fightersInfoArray.Add(hireInfo);
            }
        }

        if (fightersInfoArray.Count == 0)
        {
            noFightersAvailables.gameObject.SetActive(true);
        }
        else
        {
            noFightersAvailables.gameObject.SetActive(false);
        }
		

		
		defaultInfo.gameObject.SetActive(false);
        // Asks Unity to unload assets that are no longer referenced after the old roster was
        // removed.
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Acts only when the building is a GladiatorResidence. With costs, it subtracts them, renews
    /// the roster and, unless paid through the buy window, tracks the spent resources. With null
    /// costs, it only rebuilds the rows.
    /// </summary>
    private void Refresh(FENLAREXResourcesCollection[] _refreshCosts, bool _paidWithHardCoins)
    {
        var residence = myBuilding as GladiatorResidence;

        if (residence != null)
        {
            if (_refreshCosts != null)
            {
                FENLAREXResourcesManager.Instance.TrySubstract(_refreshCosts);
                residence.ForceRenovateFightersRoster();

                // Tracking
                if (!_paidWithHardCoins)
                {
                    EventTracker.Instance.RemoveResources(_refreshCosts, EventTracker.ResourcesEventsTypes.Gladiator, "RefreshList");
                }
            }

            RemoveGladiators();
            RefreshGladiators();
        }
    }

    private void TryToRefresh(GameObject _source)
    {
        if (_source == refreshBtn.gameObject)
        {
            // Any non-positive entry in the difference counts as a shortfall; the buy window then
            // gets that difference and reports back through PaidWithHardCoins.
            ResourcesCollection<ResourceTypes>[] diff = FENLAREXResourcesManager.Instance.GetResourcesDiff(refreshCosts);
            if (ResourcesCollection<ResourceTypes>.AllPositives(diff))
            {
                Refresh(refreshCosts, false);
            }
            else
            {
                 FENLAREXBuyHardWindow.Instance.Open("BUY_RESOURCES_SIMPLE_MESSAGE", PaidWithHardCoins, null, diff);
            }
        }
        else
        {
            // The hard-coin refresh is charged, renewed and tracked as the free one, when affordable.
            FENLAREXResourcesCollection[] specialCosts = { new FENLAREXResourcesCollection(ResourceTypes.HARD_COIN, specialCalculatedCost) };
            // When the player lacks the hard coins, nothing happens.
            if (ResourcesCollection<ResourceTypes>.AllPositives(FENLAREXResourcesManager.Instance.GetResourcesDiff(specialCosts)))
            {
                Refresh(specialCosts, false);
            }
        }
    }

    /// <summary>
    /// After the buy window reports a payment, the roster cost is subtracted and the roster is
    /// renewed with resource tracking skipped. The hard coins spent in the buy window are then
    /// tracked instead.
    /// </summary>
    private void PaidWithHardCoins(bool _paid)
    {
        if (_paid)
        {
            Refresh(refreshCosts, _paid);

            int hardCost = FENLAREXBuyHardWindow.Instance.hardButton.TotalHardCost;
            EventTracker.Instance.RemoveResource(ResourceTypes.HARD_COIN, hardCost, EventTracker.ResourcesEventsTypes.Gladiator, "RefreshList");
        }
    }

    private void HandleOnTaskComplete(Task<TaskTypes> _task)
    {
        // Only a hiring task whose source is this window's building triggers the rebuild. Null
        // costs mean nothing is charged and the roster is not renewed.
        if (_task.type == TaskTypes.HIRING && _task.GetSource() == myBuilding)
        {
            // Force getting a new list
            Refresh(null, false);
        }
    }

}
