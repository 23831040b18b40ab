using System;

/// <summary>
/// An item's data: its kind, rarity and meta levels, its forge limits, its wildcard XP and its
/// stats (the first is the main one).
/// </summary>
[Serializable]
public class EquipmentInfo
{
	public EquipableType type;
	public Rarity rarity;
	public int metalevel;
	public int lootMetalevel;
	public int maxForgeLevel;
	public bool isForgeWildCard;
	public int minExpToWildCard;
	public int percentageForWildCard;
	// A 2D item is shown by its sprite rather than a model.
	public bool is2D;
	public FighterStatModifierSO.SerializableFighterStatModifier[] stats;

	public FighterStatModifierSO.SerializableFighterStatModifier GetMainStat()
	{
		return stats.Length > 0 ? stats[0] : null;
	}
}
