using UnityEngine;

/// <summary>
/// Carries a fighter's stats on the fighter's object.
/// </summary>
public class FighterStatsMonobehaviourWrapper : MonoBehaviour
{
    public FighterStats fighterStats;
}
