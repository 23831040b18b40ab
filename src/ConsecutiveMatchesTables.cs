/*
 * Turns a streak of consecutive matches plus an HQ level into a playable-match count, a per-match
 * difficulty modifier and a playability flag, each read from one entry of an inspector-assigned
 * table array. Streaks below two skip the tables and yield the streak itself as the count, a 1.0
 * modifier and true. Awake publishes the component as the static Instance and OnDestroy clears it.
 */
using UnityEngine;

public class ConsecutiveMatchesTables : MonoBehaviour
{
    private const int MIN_CONSECUTIVE_MATCHES = 2;

    public ConsecutiveMatchesDifficultyTable[] consecutiveMatchesDifficultyTable;

    public static ConsecutiveMatchesTables Instance { get; private set; }

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    public int GetPlayableMatchesCount(int _consecutiveMatches, int _hqLevel)
    {
        int count = _consecutiveMatches;

        if (_consecutiveMatches >= MIN_CONSECUTIVE_MATCHES)
        {
            ConsecutiveMatchesDifficultyTable table = GetTableForConsecutiveMatches(_consecutiveMatches);
            count = table.GetPlayableMatchesCount(_hqLevel);
        }

        return count;
    }

    public float GetMatchDifficultyModifier(int _consecutiveMatches, int _hqLevel, int _matchIndex)
    {
        float modifier = 1.0f;

        if (_consecutiveMatches >= MIN_CONSECUTIVE_MATCHES)
        {
            ConsecutiveMatchesDifficultyTable table = GetTableForConsecutiveMatches(_consecutiveMatches);
            modifier = table.GetMatchDifficulty(_hqLevel, _matchIndex);

            // A table result of exactly -1 falls back to the neutral 1.0 modifier.
            if (modifier == -1.0f)
            {
                modifier = 1.0f;
            }
        }

        return modifier;
    }

    public bool IsMatchPlayable(int _consecutiveMatches, int _hqLevel, int _matchIndex)
    {
        bool isPlayable = true;

        if (_consecutiveMatches >= MIN_CONSECUTIVE_MATCHES)
        {
            ConsecutiveMatchesDifficultyTable table = GetTableForConsecutiveMatches(_consecutiveMatches);
            isPlayable = table.IsMatchPlayable(_hqLevel, _matchIndex);
        }

        return isPlayable;
    }

    private ConsecutiveMatchesDifficultyTable GetTableForConsecutiveMatches(int _consecutiveMatches)
    {
        if (_consecutiveMatches >= MIN_CONSECUTIVE_MATCHES)
        {
            // Shifting by the minimum makes a streak of 2 select index 0 and a streak of 3 select
            // index 1.
            _consecutiveMatches -= MIN_CONSECUTIVE_MATCHES;
        }

        // Longer streaks reuse the last table: a streak of 9 with four tables gives index 3.
        int tableIndex = Mathf.Clamp(_consecutiveMatches, 0, consecutiveMatchesDifficultyTable.Length - 1);

        return consecutiveMatchesDifficultyTable[tableIndex];
    }
}
