using UnityEngine;
using System;
using System.Linq;
using Newtonsoft.Json;

[Serializable]
public class SerializableLiveMatchesRandom : SerializableLiveMatches
{
    /// <summary>
    /// Key in the event's saved extra data that holds the day index of the last configured day.
    /// </summary>
    const string LAST_PLAYED_DAY = "PLAYED_DAY";

    /// <summary>
    /// Combat path for the seasons
    /// </summary>
    [Newtonsoft.Json.JsonProperty]
    [SerializeField]
    private string m_randomCombatCollectionPath;

    /// <summary>
    /// Scriptable Objects collection with Fighter Skin Colors to select one each time
    /// </summary>
    [Newtonsoft.Json.JsonProperty]
    [SerializeField]
    private string m_fighterSkinsPath;

    /// <summary>
    /// Scriptable Objects collection with Fighter preset per matches
    /// </summary>
    [Newtonsoft.Json.JsonProperty]
    [SerializeField]
    private string m_fighterPresetsPath;

    /// <summary>
    /// Stage path for this season
    /// </summary>
    [Newtonsoft.Json.JsonProperty]
    [SerializeField]
    private string m_startTablePath;

    /// <summary>
    /// Name of the stage we want to use for this season
    /// </summary>
    [Newtonsoft.Json.JsonProperty]
    [SerializeField]
    private string m_scenario;

    /// <summary>
    /// The scenario decorarions collection
    /// </summary>
    [Newtonsoft.Json.JsonProperty]
    [SerializeField]
    private string m_scenarioDecorationPath;

    [JsonIgnore]
    public SkinConfigScriptableObject[] FighterSkinColorsOverride { get; private set; }

    [JsonIgnore]
    public SeasonCombatCollection SeasonCombats { get; private set; }

    [JsonIgnore]
    public GameObject StartTable { get; private set; }

    /// <summary>
    /// Total daily combats to be played in a day
    /// </summary>
    [Newtonsoft.Json.JsonProperty]
    [SerializeField]
    private int m_dailyCombats = 0;

    /// <summary>
    /// The fighter name collection to be used when the match is being generated
    /// </summary>
    [Newtonsoft.Json.JsonProperty]
    [SerializeField]
    private string[] m_fighterNames = null;

    /// <summary>
    /// The time to elapse to reset again the combats
    /// </summary>
    [Newtonsoft.Json.JsonProperty]
    [SerializeField]
    private int m_hoursToResetDaylyCombats = 24;

    [Newtonsoft.Json.JsonProperty]
    [SerializeField]
    private FENLAREXResourcesCollection[] m_extraFixedRewardsRandomMatches = null;



    /// <summary>
    /// Returns if the matches have to be configured again for this event
    /// </summary>
    /// <returns></returns>
    public bool HasToConfigure(SerializableLiveEvent liveEvent)
    {
        bool hasToConfigure = false;

        if (liveEvent == null)
            return hasToConfigure;

        int currentDay = GetCurrentDayIndex(liveEvent);

        // Reads live event data with no id, unlike the id-based lookups elsewhere.
        LiveEventData data = GameFSM.gameData.GetLiveEventData();

        if (data != null)
        {
            //Check if we don't have to set a day ID, it means that this event has not battle yet
            //or we need to check if we are in the same day
            if (!data.HasExtraData(LAST_PLAYED_DAY))
            {
                hasToConfigure = true;
            }
            else
            {
                string dayIndex = data.GetExtraData(LAST_PLAYED_DAY);
                // Int32.Parse throws if the saved value is not a whole number.
                int prevDay = Int32.Parse(dayIndex);

                // Before the start or after the end the day index is -1, so one stored day differs
                // from it and causes a reconfigure.
                if (currentDay != prevDay)
                {
                    hasToConfigure = true;
                }
            }
        }
        else
        {
            hasToConfigure = true;
        }

        //Also check if the chained match is empty when the game was restarted
        if (liveEvent.GetChainedMatch() == null)
            hasToConfigure = true;

        else if (liveEvent.GetChainedMatch().stages != null && liveEvent.GetChainedMatch().stages.Length == 0)
            hasToConfigure = true;


        return hasToConfigure;
    }

    /// <summary>
    /// Filles the required assets from our arrays paths
    /// </summary>
    public bool ConfigureAssets()
    {
        bool assetConfigured = true;
        bool currentAssetConfigured = false;

        // Skins are optional; an empty path is not a failure, but a path that loads nothing is.
        if (!String.IsNullOrEmpty(m_fighterSkinsPath))
        {
            FighterSkinColorsOverride = LoadAll<SkinConfigScriptableObject>(m_fighterSkinsPath, out currentAssetConfigured);
            assetConfigured &= currentAssetConfigured;
        }
        // Combats and the start table are required; any failed load makes the result false, though
        // every load is still tried.
        SeasonCombats = LoadOne<SeasonCombatCollection>(m_randomCombatCollectionPath, out currentAssetConfigured);
        assetConfigured &= currentAssetConfigured;

        StartTable = LoadOne<GameObject>(m_startTablePath, out currentAssetConfigured);
        assetConfigured &= currentAssetConfigured;

        return assetConfigured;
    }

    /// <summary>
    /// Returns one skin config from the collection at random
    /// </summary>
    public SkinConfigScriptableObject GetRandomSkinConfig()
    {
        SkinConfigScriptableObject skinConfig = null;

        if (FighterSkinColorsOverride != null && FighterSkinColorsOverride.Length > 0)
        {
            skinConfig = FighterSkinColorsOverride[UnityEngine.Random.Range(0, FighterSkinColorsOverride.Length)];
        }

        return skinConfig;
    }

    /// <summary>
    /// Returns one fighter name from the collection at random
    /// </summary>
    public string GetRandomFighterName()
    {
        string name = null;

        if (m_fighterNames != null && m_fighterNames.Length > 0)
        {
            name = m_fighterNames[UnityEngine.Random.Range(0, m_fighterNames.Length)];
        }

        return name;
    }

    /// <summary>
    /// Returns the current day index for this event
    /// </summary>
    /// <returns></returns>
    public int GetCurrentDayIndex(SerializableLiveEvent liveEvent)
    {
        int dayIndex = -1;

        if (liveEvent.HasStarted() && !liveEvent.HasFinished())
        {
            TimeSpan timeSpan = TimeManager.Instance.GetServerTime() - liveEvent.StartDateTime;
            // For example, 30 hours after start with a 24-hour reset gives 1.25, so day index 1. A
            // reset of 0 divides by zero and gives infinity.
            dayIndex = Mathf.FloorToInt((float)timeSpan.TotalHours / m_hoursToResetDaylyCombats);
        }

        return dayIndex;
    }

    /// <summary>
    /// Returns the current left time to reset the combats
    /// </summary>
    /// <returns></returns>
    public double GetCurrentTimeLeftToResetDailyCombats(SerializableLiveEvent liveEvent)
    {
        // The remainder is taken against time to the end, so resets line up backwards from the end
        // date, not from the start.
        TimeSpan timeSpan = liveEvent.EndDateTime - TimeManager.Instance.GetServerTime();
        // Whole reset periods.
        int days = (int)(timeSpan.TotalHours / m_hoursToResetDaylyCombats);
        // Seconds to the end, less the whole reset periods.
        double seconds = timeSpan.TotalSeconds;
        seconds -= days * (3600 * m_hoursToResetDaylyCombats);
        return seconds;
    }

    public string GetCombatDecoration()
    {
        return m_scenarioDecorationPath;
    }

    public int GetDailyCombats()
    {
        return m_dailyCombats;
    }

    public string GetScenarioName()
    {
        return m_scenario;
    }

    public string GetStartTablePath()
    {
        return m_startTablePath;
    }

    public string GetFighterSkinsPath()
    {
        return this.m_fighterSkinsPath;
    }

    public FENLAREXResourcesCollection[] GetExtraFixedRewards()
    {
        return this.m_extraFixedRewardsRandomMatches;
    }

    /// <summary>
    /// Returns the fighter presets path
    /// </summary>
    public string GetFightersPresetsPath()
    {
        return this.m_fighterPresetsPath;
    }

    public int GetHoursToResetDailyCombats()
    {
        return this.m_hoursToResetDaylyCombats;
    }

    #region LOAD

    T[] LoadAll<T>(string _path, out bool success) where T : UnityEngine.Object
    {
        success = true;
        T[] prefabs = Resources.LoadAll<T>(_path);
        // An empty result counts as failure so that a wrong path is caught.
        if (prefabs == null || prefabs.Length == 0)
        {
            success = false;
        }
        return prefabs;
    }

    T LoadOne<T>(string _path, out bool success) where T : UnityEngine.Object
    {
        success = true;
        T prefab = Resources.Load<T>(_path);
        if (prefab == null)
        {
            success = false;
        }
        return prefab;
    }
    #endregion
}
