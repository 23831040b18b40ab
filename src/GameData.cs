using System;
using System.Collections.Generic;
using System.Linq;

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
    /// The fighters' level as rewards are sized for it: the mean meta level of the gladiators
    /// (1 without any).
    /// </summary>
    public int GetFightersTweakedMetalevel()
    {
        if (fighters.Count == 0)
        {
            return 1;
        }
        return Math.Max(1, (int)Math.Round(fighters.ConvertAll(_fighter => _fighter.GetMetaLevel()).Average(), MidpointRounding.AwayFromZero));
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

    public List<OnlineMessage> GetOnlineMessagesLog()
    {
        return onlineMessagesLog;
    }

    /// <summary>
    /// The statues the player owns and has not opened yet, by statue id.
    /// </summary>
    public Dictionary<string, uint> statues = new Dictionary<string, uint>();

    public uint GetOwnedStatues(StatueSO _statue)
    {
        uint owned;
        return statues.TryGetValue(_statue.id, out owned) ? owned : 0;
    }

    public void AddStatue(StatueSO _statue)
    {
        statues[_statue.id] = GetOwnedStatues(_statue) + 1;
    }

    public void RemoveStatue(StatueSO _statue)
    {
        statues[_statue.id] = GetOwnedStatues(_statue) - 1;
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

    /// <summary>
    /// The headquarters' level in the city (1 before it is built).
    /// </summary>
    public int GetHqLevel()
    {
        BuildingData hq = buildings.Find(_building => _building.id == CityManager.HQ_ID);
        return hq != null ? hq.level : 1;
    }

    // The city: its buildings and gladiators, the gladiators on offer for hire, the armory
    // and the forge's wildcards, the clan donations' timed bonuses, the general bonuses (VIP) and the perks.
    public List<BuildingData> buildings = new List<BuildingData>();
    public List<FighterData> fighters = new List<FighterData>();
    public List<FighterData> fightersToHire = new List<FighterData>();
    public ItemInventory armory = new ItemInventory();
    public ItemInventory forgeWildcards = new ItemInventory();
    public List<BonusData> clanDonationsBonuses = new List<BonusData>();
    public List<GeneralBonusData> generalBonuses = new List<GeneralBonusData>();
    public List<PerkData> perks = new List<PerkData>();

    public void AddArmorySlots(int _slots)
    {
        for (int i = 0; i < _slots; i++)
        {
            armory.standardInventory.Add(null);
        }
    }

    public void RemoveArmoryItem(EquipableItemData _item, bool _removeSlot)
    {
        armory.RemoveItem(_item, _removeSlot);
    }

    public void RemoveForgeWildCard(EquipableItemData _item, bool _removeSlot)
    {
        forgeWildcards.RemoveItem(_item, _removeSlot);
    }

    public bool HasSomeDonationActive()
    {
        return clanDonationsBonuses.Exists(_bonus => _bonus.expirationDate > TimeManager.Instance.GetServerTime());
    }

    public BonusData GetDonationBonusData(string _id)
    {
        return clanDonationsBonuses.Find(_bonus => _bonus.bonusId == _id);
    }

    /// <summary>
    /// Keeps a donation's bonus under the donation's id; the entries of an earlier donation under the
    /// same id (another expiry) give way to it.
    /// </summary>
    public void AddDonationsBonus(BonusData _bonus, string _id, float _value, ResourceTypes _resource, DateTime _expiration)
    {
        clanDonationsBonuses.RemoveAll(_old => _old.bonusId == _id && _old.expirationDate != _expiration);
        _bonus.bonusId = _id;
        _bonus.cachedValue = _value;
        _bonus.associatedResource = _resource;
        _bonus.SetExpirationDate(_expiration);
        clanDonationsBonuses.Add(_bonus);
    }

    public void RemoveDonation(string _id)
    {
        clanDonationsBonuses.RemoveAll(_bonus => _bonus.bonusId == _id);
    }

    public GeneralBonusData GetGeneralBonus(GeneralBonusReason _reason, BonusTypes _type)
    {
        return generalBonuses.Find(_bonus => _bonus.bonusReason == _reason && _bonus.bonusType == _type);
    }

    // The merchant's free VIP chest: the server time it unlocks at (at once for a new player).
    public DateTime freeVIPChestUnlockTime = DateTime.MinValue;

    /// <summary>
    /// True once the free VIP chest is unlocked; the seconds still to wait otherwise (else 0).
    /// </summary>
    public bool TimeLeftToFreeVIPChest(DateTime _now, out float _timeLeft)
    {
        _timeLeft = Math.Max(0f, (float)(freeVIPChestUnlockTime - _now).TotalSeconds);
        return _now >= freeVIPChestUnlockTime;
    }

    public void SetTimeLeftToFreeVIPChest(DateTime _unlockTime)
    {
        freeVIPChestUnlockTime = _unlockTime;
    }

    /// <summary>
    /// The gladiators' mean meta level, rounded down (0 without any).
    /// </summary>
    public int GetFightersAverageMetalevel()
    {
        return fighters.Count == 0 ? 0 : (int)fighters.ConvertAll(_fighter => _fighter.GetMetaLevel()).Average();
    }

    // The store's purchases: the products bought, the special offer campaigns consumed, the starter
    // pack and the VIP subscription's end.
    public List<string> purchases = new List<string>();
    public List<string> specialOffersCampaingsIdConsumed = new List<string>();
    public bool isStarterPackConsumed;
    public DateTime subscriptionExpirationDate = DateTime.MinValue;

    public void RegisterPurchase(string _inGameItemName)
    {
        purchases.Add(_inGameItemName);
    }

    /// <summary>
    /// Keeps the later end of the subscription; true when the date moved on.
    /// </summary>
    public bool UpdateSubscriptionExpirationDate(DateTime _expirationDate)
    {
        if (_expirationDate <= subscriptionExpirationDate)
        {
            return false;
        }
        subscriptionExpirationDate = _expirationDate;
        return true;
    }

    public bool GetImVIP()
    {
        return subscriptionExpirationDate > TimeManager.Instance.GetServerTime();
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

    // The live events: the player's progress in each event run by the event's data id, the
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
