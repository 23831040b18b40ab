using System;
using UnityEngine;

/// <summary>
/// For one length of winning streak: by headquarters level, the difficulty of each match the
/// player may still play. The entry with the highest level not above the player's applies.
/// </summary>
public class ConsecutiveMatchesDifficultyTable : ScriptableObject
{
    [Serializable]
    public class HqLevelDifficulties
    {
        public int hqLevel;
        public float[] matchDifficulties;
    }

    public HqLevelDifficulties[] difficultiesByHqLevel;

    public int GetPlayableMatchesCount(int _hqLevel)
    {
        HqLevelDifficulties entry = GetEntry(_hqLevel);
        return entry == null ? 0 : entry.matchDifficulties.Length;
    }

    /// <summary>
    /// -1 when the table has no entry for the match.
    /// </summary>
    public float GetMatchDifficulty(int _hqLevel, int _matchIndex)
    {
        HqLevelDifficulties entry = GetEntry(_hqLevel);
        if (entry == null || _matchIndex < 0 || _matchIndex >= entry.matchDifficulties.Length)
        {
            return -1.0f;
        }
        return entry.matchDifficulties[_matchIndex];
    }

    public bool IsMatchPlayable(int _hqLevel, int _matchIndex)
    {
        return _matchIndex >= 0 && _matchIndex < GetPlayableMatchesCount(_hqLevel);
    }

    private HqLevelDifficulties GetEntry(int _hqLevel)
    {
        HqLevelDifficulties found = null;
        foreach (HqLevelDifficulties entry in difficultiesByHqLevel)
        {
            if (entry.hqLevel <= _hqLevel && (found == null || entry.hqLevel > found.hqLevel))
            {
                found = entry;
            }
        }
        return found;
    }
}
