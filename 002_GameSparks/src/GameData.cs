using System;
using System.Collections.Generic;

/// <summary>
/// The player's game state, kept in the local save and backed up online.
/// </summary>
[Serializable]
public class GameData : OnlineResource
{
    /// <summary>
    /// The resources by ResourceTypes name (FENLAREXResourcesManager reads them).
    /// </summary>
    public Dictionary<string, int> resources = new Dictionary<string, int>();

    /// <summary>
    /// The orbs by "COLOR_SIZE" key, plain and scrambled (OrbManager keeps both in step).
    /// </summary>
    public Dictionary<string, int> orbs = new Dictionary<string, int>();
    public Dictionary<string, ScrambledInt> scrambledOrbs = new Dictionary<string, ScrambledInt>();

    // The clan chest challenge, the online messages log and the pending rewards.
    public ClanChestChallengeParticipation m_currentClanChestChallenge;
    public List<OnlineMessage> onlineMessagesLog = new List<OnlineMessage>();
    public List<RewardsRegistry> pendingRewards = new List<RewardsRegistry>();

    public void SetCurrentChallengeId(string _id)
    {
        m_currentClanChestChallenge = new ClanChestChallengeParticipation();
        m_currentClanChestChallenge.ID = _id;
    }

    public void MarkCurrentChallengeAsPlayed()
    {
        if (m_currentClanChestChallenge != null)
        {
            m_currentClanChestChallenge.Participed = true;
        }
    }

    public void ConsumeCurrentClanChestChallenge()
    {
        m_currentClanChestChallenge = null;
    }

    /// <summary>
    /// The fighters' level as rewards are sized for it, and the headquarters' level; the city keeps
    /// both up to date.
    /// </summary>
    public int fightersTweakedMetalevel = 1;
    public int hqLevel = 1;

    public int GetFightersTweakedMetalevel()
    {
        return fightersTweakedMetalevel;
    }

    /// <summary>
    /// A message is logged once, however often it is registered.
    /// </summary>
    public void RegisterSingleOnlineMessageInLog(OnlineMessage _message)
    {
        if (!onlineMessagesLog.Exists(_logged => _logged.id == _message.id))
        {
            onlineMessagesLog.Add(_message);
        }
    }

    public void StorePendingReward(RewardsRegistry _reward)
    {
        pendingRewards.Add(_reward);
    }

    // The store's offers (the weekly special offer, the starter pack, the attribution gift).
    public DateTime m_createUserDate = DateTime.UtcNow;
    public bool isSpecialOfferSet;
    public bool isStarterPackSet;
    public bool isClaimedAttributionGift;
    public GameOfferProperties specialOfferProperties;

    public void SetSpecialOfferInfo(GameOfferProperties _properties)
    {
        specialOfferProperties = _properties;
    }

    /// <summary>
    /// Properties without an id stand for "no offer this time".
    /// </summary>
    public bool ThereIsASpecialOffer()
    {
        return specialOfferProperties != null && !string.IsNullOrEmpty(specialOfferProperties.id);
    }

    public GameOfferProperties GetSpecialOfferProperties()
    {
        return specialOfferProperties;
    }

    public int GetHqLevel()
    {
        return hqLevel;
    }

    // The cloud backup's part (OnlineResource): the last upload's id and the device that made it are
    // kept in the save; the modified flag belongs to the running game.
    public string uploadId = string.Empty;
    public string lastDeviceNameModifier = string.Empty;
    private bool isModified;

    public string GetUploadId()
    {
        return uploadId;
    }

    public void SetUploadId(string _uploadId)
    {
        uploadId = _uploadId;
    }

    public bool IsModified()
    {
        return isModified;
    }

    public void SetIsModified(bool _bIsModified)
    {
        isModified = _bIsModified;
    }

    public string GetLastDeviceNameModifier()
    {
        return lastDeviceNameModifier;
    }

    public void SetLastDeviceNameModifier(string _deviceName)
    {
        lastDeviceNameModifier = _deviceName;
    }

    // The live events (issue 13): the player's progress in each event run by the event's data id, the
    // run of the current event, and the tutorials completed (an event may require one).
    public Dictionary<string, LiveEventData> liveEventsData = new Dictionary<string, LiveEventData>();
    public string currentLiveEventDataId;
    public List<string> completedTutorials = new List<string>();

    public LiveEventData GetLiveEventData(string _eventDataId)
    {
        LiveEventData data;
        liveEventsData.TryGetValue(_eventDataId, out data);
        return data;
    }

    /// <summary>
    /// The progress in the current event's run (null before the player has one).
    /// </summary>
    public LiveEventData GetLiveEventData()
    {
        return currentLiveEventDataId != null ? GetLiveEventData(currentLiveEventDataId) : null;
    }

    public void SetCurrentLiveEventData(string _eventDataId, LiveEventData _data)
    {
        liveEventsData[_eventDataId] = _data;
        currentLiveEventDataId = _eventDataId;
    }

    public bool IsEventCompleted(string _eventDataId)
    {
        LiveEventData data = GetLiveEventData(_eventDataId);
        return data != null && data.completed;
    }

    public bool IsTutorialCompleted(string _tutorial)
    {
        return completedTutorials.Contains(_tutorial);
    }
}
