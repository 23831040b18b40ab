using UnityEngine;

/// <summary>
/// An orb as a reward: its colour and size.
/// </summary>
public class OrbReward : ScriptableObject
{
    public OrbManager.OrbColor orbColor;
    public OrbManager.OrbSize orbSize;
}
