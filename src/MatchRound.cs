/*
 * Serializable round settings: extra power, enemy preset and trap preset.
 */
using System;

[Serializable]
public class MatchRound
{
    public int roundExtraPower;

    public CombatLevelPreset enemiesPreset;

    public ScenarioTrapPreset trapsPreset;
}
