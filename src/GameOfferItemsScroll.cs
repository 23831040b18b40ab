using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scroll list of what a bundle gives: its hard coins, its statues and the weapons of the
/// class's loot table.
/// </summary>
public class GameOfferItemsScroll : MonoBehaviour
{
	public List<string> items = new List<string>();

	private AutoWeaponLootTable weaponsTable;
	private FighterTypes weaponsType = FighterTypes.ALL;

	public void ChangeWeaponsTable(GameObject _table)
	{
		weaponsTable = _table.GetComponent<AutoWeaponLootTable>();
	}

	public void ChangeWeaponsType(FighterTypes _type)
	{
		weaponsType = _type;
	}

	public void Initialize(ChestReward.ChestRewardInfo _reward)
	{
		gameObject.SetActive(true);
		if (_reward.hardCoinsContent > 0)
		{
			items.Add(ResourceTypes.HARD_COIN + " x" + _reward.hardCoinsContent);
		}
		foreach (ChestReward.ItemOrLootTable statue in _reward.guaranteeStatues)
		{
			items.Add(statue.itemOrPath + " x" + statue.quantityOrRolls);
		}
		if (weaponsTable != null)
		{
			items.AddRange(weaponsTable.weaponPaths);
		}
	}

	public void Close()
	{
		items.Clear();
		gameObject.SetActive(false);
	}
}
