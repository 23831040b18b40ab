/*
 * Keeps a fighter's stats as a serializable list of type and value pairs, read by type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A fighter's stats by type.
/// </summary>
[Serializable]
public class FighterStats
{
    [Serializable]
    public class Stat
    {
        public StatType type;
        public float value;

        public int GetTotalIntValue()
        {
            // Mathf.RoundToInt sends halves to the even number: 2.5 gives 2, 3.5 gives 4.
            return Mathf.RoundToInt(value);
        }
    }

    public List<Stat> stats = new List<Stat>();

    public Stat GetStat(StatType _type)
    {
        // The first stat of that type, or null when none is listed.
        return stats.Find(_stat => _stat.type == _type);
    }
}
