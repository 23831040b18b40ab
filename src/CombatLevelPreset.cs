using UnityEngine;

/// <summary>
/// The enemies of one combat round, set up as an asset.
/// </summary>
public class CombatLevelPreset : ScriptableObject
{
}
