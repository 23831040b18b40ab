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
    }

    public UnlockGroupSerializableContent[] unlockGroups = new UnlockGroupSerializableContent[0];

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
