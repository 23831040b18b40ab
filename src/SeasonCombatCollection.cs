using UnityEngine;

/// <summary>
/// The combats a season event draws its daily combats from.
/// </summary>
public class SeasonCombatCollection : ScriptableObject
{
    public SerializableChainedMatch.Stage[] combats;
}
