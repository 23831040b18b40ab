using System;
using UnityEngine;

/// <summary>
/// What healing a gladiator of a meta level takes from no health to full: its time (scaled by the
/// infirmary's level factor) and its gold; a partly hurt gladiator takes its share.
/// </summary>
[Serializable]
public class HealingRequirement
{
	public float fullHealSeconds;
	public int fullHealGold;

	public float GetTaskTime(float _normalizedHealth, float _timeFactor)
	{
		return (1f - _normalizedHealth) * fullHealSeconds * _timeFactor;
	}

	public FENLAREXResourcesCollection GetTaskCost(float _normalizedHealth)
	{
		return new FENLAREXResourcesCollection(ResourceTypes.GOLD, Mathf.CeilToInt((1f - _normalizedHealth) * fullHealGold));
	}
}
