/*
 * Runs the season event merchant screen: opening it narrows the city HUD to the event's two key
 * resources, builds a row of weapon previews cloned from a template, sets up each chest card,
 * shows the player's rank range and starts a once-per-second countdown to the event end. Chest
 * cards call back into ShowRewards once a chest is paid for, which closes every window and opens
 * the rewards window. Weapon clones are kept in garbage and destroyed on Close, while chest
 * thumbnails are cleared only when the scene exits, through a SceneExit handler registered on the
 * first Initialize.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// Merchant window of the season event
/// </summary>
public class SeasonEventMerchantWindow : FENLAREXWindow
{
    private const string WEAPONS_RANK_KEY = "SEASON_WEAPONS_RANK";
    #region EXPOSED FIELDS
    public Text time;
    public Text weaponsRank;

    public SeasonEventMerchantWindowWeapons weaponTemplate;
    public string[] weapons;
    
    public SeasonEventMerchantWindowChest[] chests;
    public ChestRewardGenerator rewardGenerator;

    public Image eventBackground;
    #endregion

    /// <summary>
    /// GetRankText subtracts MIN and adds MAX, each with one added, so the metalevel window runs
    /// from level minus 4 to level plus 4 before clamping.
    /// </summary>
    private int LOOT_TABLE_CURVE_MIN_CLAMP = 5; //from serializable carnival
    private int LOOT_TABLE_CURVE_MAX_CLAMP = 3; //from serializable carnival

    #region VARIABLES

    /// <summary>
    /// True until the first Initialize registers DeleteThumbnails on SceneExit; DeleteThumbnails
    /// sets it back, so the next Open registers again instead of only refreshing resources.
    /// </summary>
    private bool runThumbanails = true;

    /// <summary>
    /// Weapon preview clones made in InstantiateAndInitializeWeapons, destroyed in Close.
    /// </summary>
    private List<GameObject> garbage = new List<GameObject>();

    #endregion
    #region GENERAL METHODS

    /// <summary>
    /// Opens Window
    /// </summary>
    public override void Open()
    {
        base.Open();
        eventBackground.gameObject.SetActive(false);        
        EventTracker.Instance.EventSeasonMerchant();
        // Weapons must be filled before Initialize, which clones one preview per path.
        weapons = LiveEventManager.Instance.currentEvent.GetCarnival().GetThemeWeaponsPaths();
        ResourceTypes costResourceType = LiveEventManager.Instance.GetResourceTypeForCarnivalResource(CarnivalResources.NormalKey);
        ResourceTypes toBuyResourceType = LiveEventManager.Instance.GetResourceTypeForCarnivalResource(CarnivalResources.SpecialKey);
        CityHud.Instance.EnableSpecificResources(new ResourceTypes[2] { costResourceType, toBuyResourceType });

        if (LiveEventManager.Instance.currentEvent != null)
        {
            ImageDownloader.Instance.GetImage(LiveEventManager.Instance.currentEvent.GetImgUrl(), ImageDonwloaded, true);
        }
        int userMetalevel = GameFSM.gameData.GetFightersTweakedMetalevel();
        string rank = GetRankText(userMetalevel);
        weaponsRank.text = RebornLocalization.GetAndReplace(WEAPONS_RANK_KEY, "[VALUE]", rank);
        Initialize();
        // Zero delay writes the countdown at once, then again every second.
        InvokeRepeating("UpdateTimer", 0, 1);
    }


    /// <summary>
    /// Turns a metalevel into 1-based rank text; with metalevel 10, a max metalevel of at least 14
    /// and 5 levels per rank, the window is 6 to 14, floor(6/5)+1 = 2 and floor(14/5)+1 = 3, giving
    /// "2-3", while two ends in the same rank yield a single number.
    /// </summary>
    private string GetRankText(int userMetalevel)
    {
        float minMetalevel = Mathf.Clamp(userMetalevel - LOOT_TABLE_CURVE_MIN_CLAMP + 1, 0, FighterManager.GetMaxMetalevel());
        float maxMetalevel = Mathf.Clamp(userMetalevel + LOOT_TABLE_CURVE_MAX_CLAMP + 1, 0, FighterManager.GetMaxMetalevel());

        int minRank = Mathf.FloorToInt(minMetalevel / FighterManager.LEVELS_PER_RANK);
        minRank = Mathf.Clamp(minRank + 1, 1, FighterManager.MAX_RANKS_PLAYER);
        int maxRank = Mathf.FloorToInt(maxMetalevel / FighterManager.LEVELS_PER_RANK);
        maxRank = Mathf.Clamp(maxRank + 1, 1, FighterManager.MAX_RANKS_PLAYER);
        string rank = null;
        if (minRank != maxRank)
        {
            rank = string.Format("{0}-{1}", minRank, maxRank);
        }
        else
        {
            rank = minRank.ToString();
        }

        return rank;
    }
    /// <summary>
    /// Called when closeButton is pressed.
    /// </summary>
    public override void Close(bool _withAnimation = true)
    {
        CityHud.Instance.RestoreResources();

        // Only weapon clones are destroyed here; chest thumbnails stay until DeleteThumbnails runs
        // on scene exit.
        for (int i = 0; i < garbage.Count; i++)
        {
            Destroy(garbage[i]);
        }

        base.Close(_withAnimation);
    }

    #endregion

    #region INITIALIZATION
    private void Initialize()
    {
        InitializeWeapons();
        InitializeChests();

        // The first run registers scene-exit cleanup of chest thumbnails; later runs refresh the
        // chests' resource displays after InitializeChests instead.
        if (runThumbanails)
        {
            GameFSM.SceneExit += DeleteThumbnails;
            runThumbanails = false;
        }
        else
        {
            UpdateResources();
        }
    }

    public void InitializeWeapons()
    {
        for (int i = 0; i < weapons.Length; i++)
        {
            InstantiateAndInitializeWeapons(weapons[i]);
        }
    }

    public void InstantiateAndInitializeWeapons(string weaponPath)
    {
        // The template is switched on only while cloning so the clone starts active, then hidden
        // again so the template itself stays out of the row.
        weaponTemplate.gameObject.SetActive(true);
        SeasonEventMerchantWindowWeapons weapon = Instantiate(weaponTemplate);
        weapon.transform.SetParent(weaponTemplate.transform.parent);
        weapon.transform.localPosition = Vector3.zero;
        weapon.transform.localScale = Vector3.one;
        weapon.Initialize(weaponPath);
        garbage.Add(weapon.gameObject);
        weaponTemplate.gameObject.SetActive(false);
    }

    public void InitializeChests()
    {
        for(int i = 0; i < chests.Length; i++)
        {
            chests[i].Initialize(LiveEventManager.Instance.currentEvent.GetCarnival(), this);
        }
    }

    public void UpdateResources()
    {
        for(int i = 0; i < chests.Length; i++)
        {
            chests[i].UptadeResourcesInfo();
        }
    }

    public void DeactivateChest()
    {
        for(int i = 0; i < chests.Length; i++)
        {
            chests[i].thumbnail.DestroyThumbnail();
        }
    }

    public void DeleteThumbnails()
    {
        // Unsubscribing first makes the handler fire once per registration; resetting the flag
        // lets the next Initialize register it again.
        GameFSM.SceneExit -= DeleteThumbnails;
        DeactivateChest();
        runThumbanails = true;
    }

    #endregion

    //Hago away con todo y abro la wea 
    public void ShowRewards(string _chestKind, FENLAREXResourcesCollection[] _cost, string _chestPath, ChestReward.ChestRewardInfo _chestContent)
    {
        // Reports the paid cost to the tracker; the chest calls TrySubstract before this.
        EventTracker.Instance.RemoveResources(_cost, EventTracker.ResourcesEventsTypes.SeasonMerchant, _chestKind.ToString());
        Close();
        FENLAREXWindow.CloseAll();
        // The reward is generated from the chest content at the player's current tweaked metalevel
        // and handed to the HUD's rewards window with the chest path.
        CityHud.Instance.OpenMerchantsRewardsWindow(rewardGenerator.GenerateReward(_chestContent, GameFSM.gameData.GetFightersTweakedMetalevel(), _chestPath, true, true), _chestPath);
    }

    #region TIMER
    public void UpdateTimer()
    {
        // Seconds left until EndDateTime, measured against server time.
        double seconds = (LiveEventManager.Instance.currentEvent.EndDateTime - TimeManager.Instance.GetServerTime()).TotalSeconds;
        time.text = GetPendingTime(seconds);
    }

    /// <summary>
    /// Formats seconds as a countdown with two-digit hours, minutes and seconds, and a day part
    /// only when at least one day remains: 90061 gives "1d 01h 01m 01s", 3725 gives "01h 02m 05s".
    /// </summary>
    public string GetPendingTime(double _seconds)
    {
        TimeSpan span = TimeSpan.FromSeconds(_seconds);
        string pendingTime = string.Empty;
        int days = span.Days;
        int hours = span.Hours;

        if (days > 0)
        {
            pendingTime = days + "d ";
        }
        if (hours < 10)
        {
            pendingTime += "0";
        }
        pendingTime = pendingTime + hours + "h ";
        if (span.Minutes < 10)
        {
            pendingTime += "0";
        }
        pendingTime = pendingTime + span.Minutes + "m ";
        if (span.Seconds < 10)
        {
            pendingTime += "0";
        }
        pendingTime = pendingTime + span.Seconds + "s";
        return pendingTime;
    }
    #endregion

    #region IMAGE DOWNLOADER EVENTS

    /// <summary>
    /// Callback called by ImageDownloader.GetImage, updates the banner texture asynchronously
    /// </summary>
    /// <param name="_image">The downloaded image</param>
    public void ImageDonwloaded(Texture2D _image)
    {
        // Unity's overloaded equality makes this true once the window object is destroyed; a
        // download finishing after that, or after closing, is dropped.
        if (this == null || !IsOpened)
            return;

        // The sprite covers the whole texture with a centred pivot; the background stays hidden
        // from Open until this succeeds.
        Sprite image = Sprite.Create(_image, new Rect(0, 0, _image.width, _image.height), new Vector2(0.5f, 0.5f));

        if (image != null)
        {
            eventBackground.gameObject.SetActive(true);
            eventBackground.sprite = image;
        }
    }

    #endregion
}
