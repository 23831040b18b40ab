using UnityEngine;

/// <summary>
/// The traps of one combat round, set up as an asset.
/// </summary>
public class ScenarioTrapPreset : ScriptableObject
{
}
