using UnityEngine;

/// <summary>
/// The data of an item's prefab.
/// </summary>
public class EquipableItemPrefab : ScriptableObject
{
	public EquipmentInfo equipmentInfo;

	public Rarity GetRarity()
	{
		return equipmentInfo.rarity;
	}
}
