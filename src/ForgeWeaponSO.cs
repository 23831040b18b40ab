using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The forge's balance: the XP each forge level takes, the XP a melted item gives, and the gold and
/// forge stones forging costs by meta level.
/// </summary>
public class ForgeWeaponSO : ScriptableObject
{
	/// <summary>
	/// The share of its XP that a melted item passes on.
	/// </summary>
	public float WEAPON_SECONDARY_XP_MODIFIER = 0.5f;

	public int[] xpPerLevel;
	public int[] baseXpByMetaLevel;
	public float[] goldMultiplierByMetaLevel;
	public float[] forgeStonesByMetaLevel;

	/// <summary>
	/// The XP that passing a forge level takes (the last entry for higher levels).
	/// </summary>
	public int GetXPForItemAndLevel(EquipableItemData _item, int _level)
	{
		return xpPerLevel[Mathf.Min(_level, xpPerLevel.Length - 1)];
	}

	public int GetExpToASelectLevel(EquipableItemData _item, int _level)
	{
		return GetXPForItemAndLevel(_item, _level);
	}

	public int GetExpToNextLevelFromWeapon(EquipableItemData _item)
	{
		return GetExpToASelectLevel(_item, _item.GetForgeLevel());
	}

	/// <summary>
	/// The XP still missing to the item's last forge level.
	/// </summary>
	public int GetExpRemainToMaxLevel(EquipableItemData _item)
	{
		int exp = -_item.GetXpCurrentLevel();
		for (int level = _item.GetForgeLevel(); level < GetPrefab(_item).maxForgeLevel; level++)
			exp += GetExpToASelectLevel(_item, level);
		return Mathf.Max(0, exp);
	}

	public int GetMetaLevelFromWeapon(EquipableItemData _item)
	{
		return GetPrefab(_item).metalevel;
	}

	public float GetGoldMultiplier(int _metaLevel)
	{
		return goldMultiplierByMetaLevel[_metaLevel];
	}

	public float GetForgeStone(int _metaLevel)
	{
		return forgeStonesByMetaLevel[_metaLevel];
	}

	/// <summary>
	/// The XP that melting the items gives the main one: an item passes on its share of all its XP
	/// (its meta level's base, its forge levels and its XP in the current one); a wildcard gives its
	/// minimum or its share of the main item's current level, whichever is more, up to the main
	/// item's last level.
	/// </summary>
	public int GetExpToSumFromWeapon(List<EquipableItemData> _items, EquipableItemData _mainItem)
	{
		int exp = 0;
		foreach (EquipableItemData item in _items)
		{
			EquipmentInfo info = GetPrefab(item);
			if (info.isForgeWildCard)
			{
				int share = GetExpToASelectLevel(_mainItem, _mainItem.GetForgeLevel()) * info.percentageForWildCard / 100;
				exp += Mathf.Min(Mathf.Max(info.minExpToWildCard, share), GetExpRemainToMaxLevel(_mainItem));
				continue;
			}
			int itemExp = baseXpByMetaLevel[info.metalevel] + item.GetXpCurrentLevel();
			for (int level = 0; level < item.GetForgeLevel(); level++)
				itemExp += GetExpToASelectLevel(item, level);
			exp += (int)(itemExp * WEAPON_SECONDARY_XP_MODIFIER);
		}
		return exp;
	}

	private EquipmentInfo GetPrefab(EquipableItemData _item)
	{
		return FENLAREXEquipableItemManager.Instance.GetItemPrefabObjectData(_item.objPath).equipmentInfo;
	}
}
