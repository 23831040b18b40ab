/*
 * Builds difficulty and stack-multiplier tables in memory and checks how their lookups pick an
 * entry from the streak length, the HQ level, the match index and the stack count, and what they
 * fall back to outside the data.
 */
using UnityEngine;
using Xunit;

public class TablesTests : EngineTest
{
    /// <summary>
    /// Each table has an HQ 1 entry with the given difficulties and an HQ 5 entry with a single 2.
    /// </summary>
    static ConsecutiveMatchesDifficultyTable Table(params float[] hq1Difficulties)
    {
        var table = ScriptableObject.CreateInstance<ConsecutiveMatchesDifficultyTable>();
        table.difficultiesByHqLevel = new[]
        {
            new ConsecutiveMatchesDifficultyTable.HqLevelDifficulties { hqLevel = 1, matchDifficulties = hq1Difficulties },
            new ConsecutiveMatchesDifficultyTable.HqLevelDifficulties { hqLevel = 5, matchDifficulties = new[] { 2f } },
        };
        return table;
    }

    [Fact]
    public void WinningStreakPicksItsTableByLengthAndHqLevel()
    {
        // The tables are assigned while the object is inactive and it is only activated
        // afterwards, because Unity runs Awake only once an object is active; Instance is read
        // after that.
        var tables = AddInactive<ConsecutiveMatchesTables>("Tables", out GameObject go);
        tables.consecutiveMatchesDifficultyTable = new[] { Table(1.2f, 1.5f, 2f), Table(1.8f) };
        go.SetActive(true);
        ConsecutiveMatchesTables t = ConsecutiveMatchesTables.Instance;

        // A streak of 2 reads the first table, 3 and longer the last one.
        Assert.Equal(3, t.GetPlayableMatchesCount(2, 3));
        // A streak of 2 at HQ 3 reads the HQ 1 entry of the first table: three matches, and index
        // 1 gives 1.5.
        Assert.Equal(1.5f, t.GetMatchDifficultyModifier(2, 3, 1));
        Assert.True(t.IsMatchPlayable(2, 3, 2));
        // Streak 7 reads the last table, whose single match leaves index 1 unplayable.
        Assert.Equal(1, t.GetPlayableMatchesCount(7, 3));
        Assert.False(t.IsMatchPlayable(7, 3, 1));
        // A higher HQ level uses its own entry; a match the table lacks is neutral.
        Assert.Equal(2f, t.GetMatchDifficultyModifier(2, 6, 0));
        Assert.Equal(1f, t.GetMatchDifficultyModifier(2, 6, 4));
        // Below a streak of 2 no table applies.
        Assert.Equal(1, t.GetPlayableMatchesCount(1, 3));
        Assert.Equal(1f, t.GetMatchDifficultyModifier(1, 3, 0));
        Assert.True(t.IsMatchPlayable(0, 3, 9));
    }

    [Fact]
    public void StackMultiplierClampsTheStackCountToItsTable()
    {
        var table = ScriptableObject.CreateInstance<StackSkillMultiplicatorTable>();
        // JsonUtility fills the serialized multiplicatorStack array with three values.
        JsonUtility.FromJsonOverwrite("{\"multiplicatorStack\":[1.0,1.25,1.5]}", table);

        Assert.Equal(1.25f, table.GetMultiplicator(1));
        // A negative count clamps to the first value and 9 clamps to the last.
        Assert.Equal(1.0f, table.GetMultiplicator(-2));
        Assert.Equal(1.5f, table.GetMultiplicator(9));
    }
}
