using System;
using UnityEngine;

/// <summary>
/// A reward of a kind that an asset defines (a statue, an orb) and its quantity.
/// </summary>
[Serializable]
public class RewardCollection
{
    public ScriptableObject rewardType;
    public int quantity;
}
