using System;

/// <summary>
/// A perk the player owns, and its bonus.
/// </summary>
[Serializable]
public class PerkData
{
	public PerkType type;
	public float bonusValue;
}
