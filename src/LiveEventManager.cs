using System;
using System.Collections.Generic;
using GameSparks.Core;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// The live events. At the start they are read from the server's collections (the events with their
/// dates, the carnivals and the matches they name), the valid ones sorted by the server time into
/// previewed and running, and the first running one (else the first previewed) made current; the
/// player's progress in it is kept in the save. A season event's random daily combats are drawn
/// again when their period ends.
/// </summary>
public class LiveEventManager : MonoBehaviour
{
    public const string LIVE_EVENTS_COLLECTION = "liveEvents";
    public const string CARNIVALS_COLLECTION = "carnivals";
    public const string LIVE_MATCHES_COLLECTION = "liveMatches";

    /// <summary>
    /// The extra data key that SerializableLiveMatchesRandom reads the day of the daily combats from.
    /// </summary>
    private const string LAST_PLAYED_DAY = "PLAYED_DAY";

    public static LiveEventManager Instance { get; private set; }

    public event Action OnSeasonEventDailyCombatReset;

    public List<SerializableLiveEvent> previewEvents = new List<SerializableLiveEvent>();
    public List<SerializableLiveEvent> activeEvents = new List<SerializableLiveEvent>();
    public SerializableLiveEvent currentEvent { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// Loads the events; the callback tells whether the server answered.
    /// </summary>
    public void Initialize(Action<bool> _callback)
    {
        FENLAREXOnlineManager online = FENLAREXOnlineManager.Instance;
        online.GetCollection(LIVE_EVENTS_COLLECTION, (_eventsResponse, _events) =>
        online.GetCollection(CARNIVALS_COLLECTION, (_carnivalsResponse, _carnivals) =>
        online.GetCollection(LIVE_MATCHES_COLLECTION, (_matchesResponse, _matches) =>
        {
            bool success = _events != null && _carnivals != null && _matches != null;
            if (success)
            {
                SetEvents(_events, _carnivals, _matches);
            }
            if (_callback != null)
            {
                _callback(success);
            }
        })));
    }

    // The events as the event offers ask for them (the offer's banner is its event's).
    public bool ThereIsAPreviewSinglePlayerEvent()
    {
        return previewEvents.Count > 0;
    }

    public bool ThereIsAnActiveSinglePlayerEvent()
    {
        return activeEvents.Count > 0;
    }

    public SerializableLiveEvent GetEventFromId(string _id)
    {
        return activeEvents.Find(_event => _event.GetId() == _id) ?? previewEvents.Find(_event => _event.GetId() == _id);
    }

    public ResourceTypes GetResourceTypeForCarnivalResource(CarnivalResources _resource)
    {
        return currentEvent.GetResourceTypeForCarnivalResource(_resource);
    }

    private void SetEvents(List<GSData> _events, List<GSData> _carnivals, List<GSData> _matches)
    {
        previewEvents.Clear();
        activeEvents.Clear();
        foreach (GSData entry in _events)
        {
            SerializableLiveEvent liveEvent = JsonConvert.DeserializeObject<SerializableLiveEvent>(entry.JSON);
            liveEvent.SetDates(GetDate(entry, "previewDate"), GetDate(entry, "startDate"), GetDate(entry, "endDate"));
            string error = null;
            if (!liveEvent.IsValid(ref error))
            {
                Debug.LogError("LiveEventManager: the live event " + liveEvent.GetId() + " is not valid:" + error);
                continue;
            }
            GSData carnival = _carnivals.Find(_c => _c.GetString("id") == liveEvent.GetCarnivalId());
            if (carnival != null)
            {
                liveEvent.SetCarnival(JsonConvert.DeserializeObject<SerializableCarnival>(carnival.JSON));
            }
            GSData matches = _matches.Find(_m => _m.GetString("id") == liveEvent.GetLiveMatchesId());
            if (matches != null)
            {
                SetLiveMatches(liveEvent, matches);
            }
            if (liveEvent.HasFinished())
            {
                continue;
            }
            if (liveEvent.HasStarted())
            {
                activeEvents.Add(liveEvent);
            }
            else if (liveEvent.CanBePreviewed())
            {
                previewEvents.Add(liveEvent);
            }
        }
        currentEvent = activeEvents.Count > 0 ? activeEvents[0] : previewEvents.Count > 0 ? previewEvents[0] : null;
        JoinCurrentEvent();
        UpdateDailyCombats();
        CancelInvoke("UpdateDailyCombats");
        InvokeRepeating("UpdateDailyCombats", 1f, 1f);
    }

    private static DateTime GetDate(GSData _entry, string _key)
    {
        return DateTimeOffset.FromUnixTimeMilliseconds(_entry.GetLong(_key) ?? 0).UtcDateTime;
    }

    /// <summary>
    /// Fixed matches give the event their chain once; random ones are drawn day by day.
    /// </summary>
    private void SetLiveMatches(SerializableLiveEvent _liveEvent, GSData _entry)
    {
        LiveMatchesType type = _liveEvent.GetLiveMatchesType();
        SerializableLiveMatches liveMatches = type == LiveMatchesType.RANDOM
            ? (SerializableLiveMatches)JsonConvert.DeserializeObject<SerializableLiveMatchesRandom>(_entry.JSON)
            : JsonConvert.DeserializeObject<SerializableLiveMatchesFixed>(_entry.JSON);
        liveMatches.SetMatchesType(type);
        _liveEvent.SetLiveMatches(liveMatches);
        SerializableLiveMatchesFixed fixedMatches = liveMatches as SerializableLiveMatchesFixed;
        if (fixedMatches != null && fixedMatches.HasToConfigure())
        {
            _liveEvent.SetChainedMatch(fixedMatches.GetChainedMatch());
            fixedMatches.IsConfigured(true);
        }
    }

    /// <summary>
    /// A player who meets the current event's requirements gets a run of it in the save: all its
    /// lives, and the stages sized for the HQ level of now.
    /// </summary>
    private void JoinCurrentEvent()
    {
        string error;
        if (currentEvent == null || !currentEvent.MeetPublicPreRequiremenets(out error))
        {
            return;
        }
        string key = currentEvent.GetEventDataID();
        LiveEventData data = GameFSM.gameData.GetLiveEventData(key);
        if (data == null)
        {
            data = new LiveEventData();
            data.livesLeft = currentEvent.GetLiveAttemps();
            data.playerHqLevelWhenJoined = GameFSM.gameData.GetHqLevel();
        }
        GameFSM.gameData.SetCurrentLiveEventData(key, data);
    }

    /// <summary>
    /// While a season event runs, a new period draws its daily combats from the season's combats
    /// (the same for every player of the run), starts the day's chain from its first combat and tells
    /// the listeners.
    /// </summary>
    private void UpdateDailyCombats()
    {
        SerializableLiveMatchesRandom random = currentEvent != null ? currentEvent.GetLiveMatches() as SerializableLiveMatchesRandom : null;
        LiveEventData data = GameFSM.gameData.GetLiveEventData();
        if (random == null || data == null)
        {
            return;
        }
        int day = random.GetCurrentDayIndex(currentEvent);
        if (day < 0 || !random.HasToConfigure(currentEvent))
        {
            return;
        }
        if (!random.ConfigureAssets())
        {
            Debug.LogError("LiveEventManager: the daily combats' assets of " + currentEvent.GetId() + " are missing");
            return;
        }
        System.Random generator = new System.Random(currentEvent.GetEventSeed() + day);
        SerializableChainedMatch.Stage[] combats = random.SeasonCombats.combats;
        SerializableChainedMatch chain = new SerializableChainedMatch();
        chain.chainedType = LiveMatchesType.RANDOM;
        chain.stages = new SerializableChainedMatch.Stage[random.GetDailyCombats()];
        for (int i = 0; i < chain.stages.Length; i++)
        {
            chain.stages[i] = combats[generator.Next(combats.Length)];
        }
        currentEvent.SetChainedMatch(chain);
        data.stageIndex = 0;
        data.completed = false;
        data.SetExtraData(LAST_PLAYED_DAY, day.ToString());
        GameFSM.gameData.SetIsModified(true);
        if (OnSeasonEventDailyCombatReset != null)
        {
            OnSeasonEventDailyCombatReset();
        }
    }
}
