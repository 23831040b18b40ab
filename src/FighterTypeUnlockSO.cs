using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The fighter classes that unlock as groups, each at an HQ level; a group not reached yet can be
/// unlocked earlier by a purchase.
/// </summary>
public class FighterTypeUnlockSO : ScriptableObject
{
    public enum UnlockGroup
    {
        NONE,
        SS_FEMALE,
        TH_DUMB,
        TH_FEMALE,
        DW_MALE
    }

    [Serializable]
    public class UnlockGroupSerializableContent
    {
        public UnlockGroup unlockGroup;
        public int hqLevel;
        public FighterTypes fighterType;
        public Sprite sprite;
    }

    /// <summary>
    /// A fighter's look (its visual prefab) and the group that unlocks it.
    /// </summary>
    [Serializable]
    public class SerializableContent
    {
        public string fighterPrefab;
        public UnlockGroup unlockGroup;
    }

    public UnlockGroupSerializableContent[] unlockGroups = new UnlockGroupSerializableContent[0];
    public SerializableContent[] fighters = new SerializableContent[0];

    public UnlockGroupSerializableContent[] GetUnlocksGroups()
    {
        return unlockGroups;
    }

    public UnlockGroupSerializableContent SearchUnlockGroup(UnlockGroup _group)
    {
        return Array.Find(unlockGroups, _content => _content.unlockGroup == _group);
    }

    public int RequiredHqLevel(UnlockGroup _group)
    {
        return SearchUnlockGroup(_group).hqLevel;
    }

    public SerializableContent SearchFighterUnlock(string _fighterPrefab)
    {
        return Array.Find(fighters, _content => _content.fighterPrefab == _fighterPrefab);
    }

    /// <summary>
    /// The first group that the HQ level has not unlocked yet, or null when all are unlocked.
    /// </summary>
    public UnlockGroupSerializableContent SearchNextGroupToBeUnlockeByInApp(int _hqLevel)
    {
        return unlockGroups.Where(_group => _group.hqLevel > _hqLevel).OrderBy(_group => _group.hqLevel).FirstOrDefault();
    }

    /// <summary>
    /// One of the groups that the HQ level has not unlocked yet, picked by the index, so the same
    /// index gives the same group.
    /// </summary>
    public UnlockGroupSerializableContent RandomGroupToBeUnlockeByInApp(int _hqLevel, int _index)
    {
        UnlockGroupSerializableContent[] locked = unlockGroups.Where(_group => _group.hqLevel > _hqLevel).ToArray();
        return locked.Length > 0 ? locked[_index % locked.Length] : null;
    }
}
