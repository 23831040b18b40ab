/*
 * Holds one live event's configuration: fields marked JsonProperty go to and from JSON, and the
 * JsonIgnore ones are kept only by Unity serialization. The preview, start and end dates are set
 * at runtime through SetDates and compared with TimeManager server time. Carnival, chained match
 * and live matches are attached afterwards through their setters. Stage lookups and snapshot
 * generation go through the chained match, using the HQ level saved in the LiveEventData found by
 * GetEventDataID. Prerequisite checks walk the public or private requirement lists against game
 * data, and IsValid checks the authored data and builds an error text.
 */
using System;
using Newtonsoft.Json;
using Reborn;
using UnityEngine;

/// <summary>
/// Serializable class that holds all the information for a live event
/// </summary>
[Serializable]
public class SerializableLiveEvent : CollectionEntry
{
    public enum PreRequirementsTypes
    {
        NONE,
        HQ_LEVEL,
        VIP_PLAYER,
        DIVISION,
        TUTORIAL_COMPLETED
    }

    /// <summary>
    /// One requirement entry: preRequirementValue is read for HQ_LEVEL and preRequirementText for
    /// TUTORIAL_COMPLETED.
    /// </summary>
    [Serializable]
    public class PreRequiremenets
    {
        public PreRequirementsTypes preRequirementType;
        public int preRequirementValue;
        public string preRequirementText;
    }

    /// <summary>
    /// Localization key that MeetConditions fills with the required HQ level as its single
    /// argument.
    /// </summary>
    public const string PRE_REQUIREMENT_HQ_LEVEL_ERROR = "PRE_REQUIREMENT_HQ_LEVEL_ERROR_KEY";

    /// <summary>
    /// JsonIgnore keeps these notes out of JSON; Unity still stores them through SerializeField.
    /// </summary>
    [JsonIgnore]
    [TextArea]
    [SerializeField]
    private string developerNotes = null;

    [Newtonsoft.Json.JsonProperty]
    [SerializeField]
    private LiveMatchesType m_liveMatchesType = LiveMatchesType.NULL;


    [Newtonsoft.Json.JsonProperty]
    [SerializeField]
    private string m_titleKey;

    [Newtonsoft.Json.JsonProperty]
    [SerializeField]
    private string m_descKey;

    [Newtonsoft.Json.JsonProperty]
    [SerializeField]
    private string m_tag;

    [Header("Use for Hercules Event and explain it.")]
    [Newtonsoft.Json.JsonProperty]
    [SerializeField]
    private string m_infoKey;

    [Newtonsoft.Json.JsonProperty]
    [SerializeField]
    private bool m_canBeReplayed = false;

    [Newtonsoft.Json.JsonProperty]
    [SerializeField]
    private bool m_usedRandomSeed = false;

    [Header("0 for ilimited times")]
    [Newtonsoft.Json.JsonProperty]
    [SerializeField]
    private int m_lifeAttempts;

    [Newtonsoft.Json.JsonProperty]
    [SerializeField]
    private FENLAREXResourcesCollection[] m_costForFirstPlay = null;

    [Newtonsoft.Json.JsonProperty]
    [SerializeField]
    private FENLAREXResourcesCollection[] m_costForPlay = null;

    [Newtonsoft.Json.JsonProperty]
    [SerializeField]
    private FENLAREXResourcesCollection[] m_constForContinue = null;

    [Newtonsoft.Json.JsonProperty]
    [SerializeField]
    private string m_imageUrl;

    [Newtonsoft.Json.JsonProperty]
    [SerializeField]
    private string m_cityPrefabButtonPath;

    [Newtonsoft.Json.JsonProperty]
    [SerializeField]
    private bool m_modifiedXp = false;

    [Newtonsoft.Json.JsonProperty]
    [SerializeField]
    private float m_xpMultiplier = 1.0f;

    [Newtonsoft.Json.JsonProperty]
    [SerializeField]
    private string m_rouletteId;

    [Newtonsoft.Json.JsonProperty]
    [SerializeField]
    private string m_liveMatchesId;

    [Newtonsoft.Json.JsonProperty]
    [SerializeField]
    private int m_version = 0;

    [Newtonsoft.Json.JsonProperty]
    [SerializeField]
    private EloConfiguration m_eloConfiguration;

    [Newtonsoft.Json.JsonProperty]
    [SerializeField]
    private FENLAREXResourcesCollection[] m_extraFixedRewardsAllMatches = null;

    /// <summary>
    /// Checked by MeetPublicPreRequiremenets; a null array counts as no requirements.
    /// </summary>
    [Newtonsoft.Json.JsonProperty]
    [SerializeField]
    public PreRequiremenets[] m_publicPreRequeriemtns = null;

    [Newtonsoft.Json.JsonProperty]
    [SerializeField]
    public PreRequiremenets[] m_privatePreRequeriemtns = null;

    /// <summary>
    /// Filled at runtime by SetCarnival, SetChainedMatch and SetLiveMatches rather than from JSON.
    /// </summary>
    [Header("Don't fill behind this point. It's autoconfigured")]
    [JsonIgnore]
    [SerializeField]
    private SerializableCarnival m_carnival;

    [JsonIgnore]
    [SerializeField]
    private SerializableChainedMatch m_chainedMatch;

    [JsonIgnore]
    [SerializeField]
    private SerializableLiveMatches m_liveMatches;

    /// <summary>
    /// Dates
    /// </summary>
    [JsonIgnore]
    public DateTime PreviewDateTime { get; private set; }
    /// <summary>
    /// Until SetDates runs, each date is DateTime.MinValue, so CanBePreviewed, HasStarted and
    /// HasFinished all return true.
    /// </summary>
    [JsonIgnore]
    public DateTime StartDateTime { get; private set; }
    [JsonIgnore]
    public DateTime EndDateTime { get; private set; }


    public bool CanBeReplayed
    {
        get { return m_canBeReplayed; }
    }

    public bool ModifiedXp
    {
        get { return m_modifiedXp; }
    }

    public float XpMultiplier
    {
        get { return m_xpMultiplier; }
    }

    public bool CanBePreviewed()
    {
        return TimeManager.Instance.GetServerTime() >= PreviewDateTime;
    }

    public bool HasStarted()
    {
        return TimeManager.Instance.GetServerTime() >= StartDateTime;
    }

    public bool HasFinished()
    {
        return TimeManager.Instance.GetServerTime() >= EndDateTime;
    }

    public FENLAREXResourcesCollection[] GetExtraResourcestoAllCombats()
    {
        return this.m_extraFixedRewardsAllMatches;
    }

    public string GetId()
    {
        return this.id;
    }

    /// <summary>
    /// Appends the end date to the id, so an event with the same id but a different end date gets
    /// its own saved LiveEventData; GetStage and GenerateStageMatchSnapshot look data up by this
    /// key.
    /// </summary>
    public string GetEventDataID()
    {
        return string.Format("{0}_{1}", GetId(), EndDateTime.ToString());
    }

    /// <summary>
    /// Return a key value to be used to filter the requirements.
    /// </summary>
    /// <returns></returns>
    public string GetTag()
    {
        return m_tag;
    }

    /// <summary>
    /// Returns the title key used for localization
    /// </summary>
    /// <returns></returns>
    public string GetTitleKey()
    {
        return m_titleKey;
    }

    public string GetDescKey()
    {
        return m_descKey;
    }

    public string GetInfoKey()
    {
        return m_infoKey;
    }

    public string GetImgUrl()
    {
        return this.m_imageUrl;
    }

    public string GetCityButtonPath()
    {
        return m_cityPrefabButtonPath;
    }

    public void SetDates(DateTime previewDate, DateTime startDate, DateTime endDate)
    {
        PreviewDateTime = previewDate;
        StartDateTime = startDate;
        EndDateTime = endDate;
    }

    /// <summary>
    /// Returns the current version of the event
    /// </summary>
    /// <returns></returns>
    public int GetVersion()
    {
        return m_version;
    }

    /// <summary>
    /// Updates the version to its next one
    /// </summary>
    public void UpdateVersion()
    {
        // Starts at 0 and only ever grows by one per call.
        m_version += 1;
    }

    /// <summary>
    /// Seed for match generation: with m_usedRandomSeed it comes from the local clock and changes
    /// each call; otherwise it comes from EndDateTime, so every call for the same end date yields
    /// the same seed.
    /// </summary>
    public int GetEventSeed()
    {
        int seed = 0;
        if (m_usedRandomSeed)
        {
            // Casting the long tick count to int keeps only its low 32 bits, so the seed can be
            // negative.
            seed = (int)DateTime.Now.Ticks;
        }
        else
        {
            seed = (int)EndDateTime.Ticks;
        }

        return seed;
    }

    public int GetLiveAttemps()
    {
        return m_lifeAttempts;
    }

    public FENLAREXResourcesCollection[] GetFirstCombatCost()
    {
        return m_costForFirstPlay;
    }

    public FENLAREXResourcesCollection[] GetCombatCostToPlay()
    {
        return m_costForPlay;
    }

    /// <summary>
    /// The index must lie inside m_constForContinue, otherwise the array access throws
    /// IndexOutOfRangeException.
    /// </summary>
    public FENLAREXResourcesCollection GetCostToContinue(int index)
    {
        return m_constForContinue[index];
    }

    public EloConfiguration EloConfiguration
    {
        get { return m_eloConfiguration; }
    }

    /// <summary>
    /// The carnival id is read from m_rouletteId.
    /// </summary>
    public string GetCarnivalId()
    {
        return m_rouletteId;
    }

    public void SetCarnival(SerializableCarnival carnival)
    {
        m_carnival = carnival;
    }

    public SerializableCarnival GetCarnival()
    {
        return m_carnival;
    }

    /// <summary>
    /// A carnival attached with an empty id counts as none.
    /// </summary>
    public bool ThereIsACanival()
    {
        return (m_carnival != null && !String.IsNullOrEmpty(m_carnival.id));
    }

    /// <summary>
    /// Maps a carnival resource to its ResourceTypes by reading the attached carnival; m_carnival
    /// must be set, and the chest lists must hold at least one entry because only element 0 is
    /// read.
    /// </summary>
    public ResourceTypes GetResourceTypeForCarnivalResource(CarnivalResources _seasonResource)
    {
        // Returned unchanged for any CarnivalResources value other than the three cases below.
        var resourceType = ResourceTypes.HALLOWEEN_SPECIAL_TICKET;

        switch (_seasonResource)
        {
            case CarnivalResources.Ticket:
                resourceType = m_carnival.GetCarnivalSpinCost().type;
                break;

            case CarnivalResources.NormalKey:
                resourceType = m_carnival.GetSmallChestResourcesToBuy()[0].type;
                break;

            case CarnivalResources.SpecialKey:
                resourceType = m_carnival.GetSpecialChestResourcesToBuy()[0].type;
                break;
        }

        return resourceType;
    }

    public string GetLiveMatchesId()
    {
        return m_liveMatchesId;
    }

    public LiveMatchesType GetLiveMatchesType()
    {
        return m_liveMatchesType;
    }

    public void SetLiveMatches(SerializableLiveMatches liveMatches)
    {
        m_liveMatches = liveMatches;
    }

    public bool ThereIsLiveMathes()
    {
        return (m_liveMatches != null && !String.IsNullOrEmpty(m_liveMatches.id));
    }

    /// <summary>
    /// True only when live matches are attached and the chained match exists with a non-null stages
    /// array.
    /// </summary>
    public bool ThereIsLiveMathesAndCanBePlayed()
    {
        return (this.ThereIsLiveMathes() && this.GetChainedMatch() != null && this.GetChainedMatch().stages != null);
    }

    public SerializableLiveMatches GetLiveMatches()
    {
        return m_liveMatches;
    }

    public SerializableChainedMatch.Stage GetStage(int _stageIndex)
    {
        // Reads the HQ level stored when the player joined, so stage content stays fixed even if
        // the player levels up during the event; the LiveEventData for this key must exist.
        LiveEventData eventData = GameFSM.gameData.GetLiveEventData(GetEventDataID());
        return m_chainedMatch.GetStage(_stageIndex, eventData.playerHqLevelWhenJoined);
    }

    public MatchSnapshot GenerateStageMatchSnapshot(int _stageIndex, MatchsFactory.GenerationDataForSnapshots _generationData = null)
    {
        // Returns null until SetChainedMatch has attached a chained match and marked it
        // configured.
        if (m_chainedMatch == null || !m_chainedMatch.IsConfigured)
        {
            return null;
        }

        LiveEventData eventData = GameFSM.gameData.GetLiveEventData(GetEventDataID());
        return m_chainedMatch.GenerateMatchSnapshot(_stageIndex, eventData.playerHqLevelWhenJoined, _generationData);
    }

    public SerializableChainedMatch GetChainedMatch()
    {
        return m_chainedMatch;
    }

    /// <summary>
    /// The argument must be non-null because IsConfigured is set on it right away, which is what
    /// lets GenerateStageMatchSnapshot proceed.
    /// </summary>
    public void SetChainedMatch(SerializableChainedMatch chainedMatch)
    {
        m_chainedMatch = chainedMatch;
        m_chainedMatch.IsConfigured = true;
    }

    /// <summary>
    /// Walks the list and stops at the first failing entry; only HQ_LEVEL and TUTORIAL_COMPLETED
    /// are checked, and any other type passes. A null or empty list grants access. Example:
    /// HQ_LEVEL with value 10 and a player HQ of 7 gives false plus the localized level message.
    /// </summary>
    private bool MeetConditions(PreRequiremenets[] _preRequirements, out string _error)
    {
        _error = null;
        bool canAccess = true;

        if (_preRequirements == null)
        {
            return canAccess;
        }

        for (int i = 0; i < _preRequirements.Length; i++)
        {
            PreRequiremenets item = _preRequirements[i];
            if (item.preRequirementType == PreRequirementsTypes.HQ_LEVEL)
            {
                int hqLvl = GameFSM.gameData.GetHqLevel();
                if (hqLvl < item.preRequirementValue)
                {
                    _error = RebornLocalization.Get(SerializableLiveEvent.PRE_REQUIREMENT_HQ_LEVEL_ERROR, new[] {item.preRequirementValue.ToString()});
                    canAccess = false;
                }
            }
            else if (item.preRequirementType == PreRequirementsTypes.TUTORIAL_COMPLETED)
            {
                bool isTutorialCompleted = false;

                // With tutorials disabled in GameFSM, every tutorial requirement counts as met.
                if (GameFSM.Instance.enableTutorial)
                    isTutorialCompleted = GameFSM.gameData.IsTutorialCompleted(item.preRequirementText);
                else
                    isTutorialCompleted = true;

				if (!isTutorialCompleted)
                {
                    // A tutorial failure blocks access without any error text.
                    _error = null;
                    canAccess = false;
                }
            }

            if (!canAccess)
            {
                break;
            }
        }

        return canAccess;
    }

    /// <summary>
    /// Returns MeetConditions' result; _error is only non-null after an HQ level failure.
    /// </summary>
    public bool MeetPublicPreRequiremenets(out string _error)
    {
        _error = null;
        return MeetConditions(m_publicPreRequeriemtns, out _error);
    }

    public bool MeetPrivatePreRequiremenets(out string _error)
    {
        _error = null;
        return MeetConditions(m_privatePreRequeriemtns, out _error);
    }

    /// <summary>
    /// Checks the authored data and appends one message per failed check to error, keeping any text
    /// the caller already put there. Non-short-circuit &amp; combines the checks, and every message
    /// is added before the result is returned.
    /// </summary>
    public bool IsValid(ref string error)
    {
        bool valid = true;
        bool validTitleKey = !string.IsNullOrEmpty(m_titleKey);
        bool validDescKey = !string.IsNullOrEmpty(m_descKey);

        bool validCityPrefab = false;
        // An empty city button path is allowed; a set path must load from Resources.
        if (string.IsNullOrEmpty(m_cityPrefabButtonPath))
        {
            validCityPrefab = true;
        }
        else
        {
            bool success = false;
            var prefab = this.LoadOne<GameObject>(m_cityPrefabButtonPath, out success);
            validCityPrefab = success;
        }

        bool validResource0 = true;
        bool validResourceType = false;
        // m_extraFixedRewardsAllMatches is dereferenced here, so it must be non-null; an empty
        // array passes both reward checks.
        if (m_extraFixedRewardsAllMatches.Length > 0)
        {
            //We need the reward bigger than 0
            for (int i = 0; i < m_extraFixedRewardsAllMatches.Length; ++i)
            {
                if (m_extraFixedRewardsAllMatches[i].quantity <= 0)
                {
                    //We need resources to be bigger than 0 
                    validResource0 = false;
                    break;
                }
            }
            //We need the type to be in the list returned in the other project, now we keep it hard code
            for (int i = 0; i < m_extraFixedRewardsAllMatches.Length; ++i)
            {
                for (int j = 0; j < validAllMatchesResource.Length; ++j)
                {
                    if (m_extraFixedRewardsAllMatches[i].type == validAllMatchesResource[j])
                    {
                        validResourceType = true;
                        break;
                    }
                }
            }
        }
        else
        {
            validResourceType = true;
        }

        if (!validTitleKey)
        {
            error = error + " The Title key is empty ";
        }
        if (!validDescKey)
        {
            error = error + " The Desc key is empty ";
        }
        if (!validCityPrefab)
        {
            error = error + " The city button prefab doesn't exist ";
        }
        if (!validResource0)
        {
            error = error + " The extra reward for all matches has quantity 0 ";
        }
        if (!validResourceType)
        {
            error = error + " The extra reward for all matches type is not include in the game ";
        }

        valid = validCityPrefab & validDescKey & validTitleKey & validResource0 & validResourceType;

        return valid;
    }

    /// <summary>
    /// Loads from a Resources folder and reports through success whether anything was found.
    /// </summary>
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

    /// <summary>
    /// Reward types accepted by IsValid for the extra rewards given in every match.
    /// </summary>
    ResourceTypes[] validAllMatchesResource = new ResourceTypes[]
    {
        //Always open
        ResourceTypes.MINOTAURO_HERO_TOKEN,
        ResourceTypes.LEONIDAS_HERO_TOKEN,
        ResourceTypes.XENA_TOKEN,

        //Multiplayers
        ResourceTypes.TICKET_MULTIPLAYER_GOLD,
        ResourceTypes.TICKET_MULTIPLAYER_SILVER,
        ResourceTypes.TOKEN_MULTIPLAYER_GOLD,
        ResourceTypes.TOKEN_MULTIPLAYER_SILVER,
        ResourceTypes.TOKEN_MULTIPLAYER_WOOD,
        ResourceTypes.TOKEN_CHALLENGE_GOLD,
        ResourceTypes.TOKEN_CHALLENGE_SILVER,
        ResourceTypes.TOKEN_CHALLENGE_WOOD,

        //PVE
        ResourceTypes.MINOTAURO_HERO_TOKEN,
        ResourceTypes.FORGESTONE,

        ResourceTypes.HALLOWEEN_REGULAR_KEY,
        ResourceTypes.HALLOWEEN_SPECIAL_KEY,
        ResourceTypes.HALLOWEEN_SPECIAL_TICKET,

        ResourceTypes.CHRISTMAS_REGULAR_KEY,
        ResourceTypes.CHRISTMAS_SPECIAL_KEY,
        ResourceTypes.CHRISTMAS_SPECIAL_TICKET,

        ResourceTypes.VALENTINES_REGULAR_KEY,
        ResourceTypes.VALENTINES_SPECIAL_KEY,
        ResourceTypes.VALENTINES_SPECIAL_TICKET,

        ResourceTypes.SUMMER_REGULAR_KEY,
        ResourceTypes.SUMMER_SPECIAL_KEY,
        ResourceTypes.SUMMER_SPECIAL_TICKET,

        ResourceTypes.WEEKEND_REGULAR_KEY,
        ResourceTypes.WEEKEND_SPECIAL_KEY,
        ResourceTypes.WEEKEND_SPECIAL_TICKET,
    };
}
