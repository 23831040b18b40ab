using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turns a chest's contents into the rewards the player gets from it. Fixed contents are given as they
/// are; equipables get a level from the player's level, and loot tables are rolled. The first option
/// spreads the items' levels over the loot curve around the level (else they take the level itself);
/// the second lets a table's rolls give the same entry again (else each roll gives an entry not yet
/// given, while the table has one).
/// </summary>
public class ChestRewardGenerator : MonoBehaviour
{
	// The loot curve: from this many levels below the player's level (plus one) to this many above
	// (plus one), as the season merchant shows its rank range.
	public const int LOOT_TABLE_CURVE_MIN_CLAMP = 5;
	public const int LOOT_TABLE_CURVE_MAX_CLAMP = 3;

	private bool repeatEntries = true;
	private List<LootTable.Entry> given = new List<LootTable.Entry>();

	public RewardsRegistry GenerateReward(ChestReward.ChestRewardInfo _chestReward, int _metaLevel, string _chestModelPath, bool _firstOption, bool _secondOption)
	{
		RewardsRegistry reward = new RewardsRegistry();
		reward.chestModelPath = _chestModelPath;
		reward.hardCoins = _chestReward.hardCoinsContent;
		reward.statues.AddRange(_chestReward.guaranteeStatues);
		reward.consumables.AddRange(_chestReward.guaranteeConsumables);
		foreach (ChestReward.ItemOrLootTable stone in _chestReward.guaranteeTransmutable)
		{
			reward.AddResource(GetTransmutationStone(stone.rarity), stone.quantityOrRolls);
		}
		foreach (ChestReward.ItemOrLootTable stone in _chestReward.guaranteeForgeStone)
		{
			reward.AddResource(ResourceTypes.FORGESTONE, stone.quantityOrRolls);
		}
		foreach (ChestReward.ItemOrLootTable item in _chestReward.fixedItems)
		{
			for (int i = 0; i < item.quantityOrRolls; i++)
			{
				AddEquipable(item.itemOrPath, item.rarity, _firstOption, _metaLevel, reward);
			}
		}

		repeatEntries = _secondOption;
		given.Clear();
		foreach (ChestReward.ItemOrLootTable table in _chestReward.guaranteeEquipable)
		{
			RegisterLootRewards(table.itemOrPath, table.quantityOrRolls, _firstOption, _metaLevel, table.rarity, reward);
		}
		foreach (ChestReward.ItemOrLootTable table in _chestReward.ramdomContent)
		{
			RegisterLootRewards(table.itemOrPath, table.quantityOrRolls, _firstOption, _metaLevel, table.rarity, reward);
		}
		repeatEntries = true;
		return reward;
	}

	/// <summary>
	/// Rolls a loot table: each roll picks an entry by weight, of the given rarity unless it is NONE,
	/// and adds it to the reward.
	/// </summary>
	public void RegisterLootRewards(string _lootTablePath, int _rolls, bool _levelOnCurve, int _metaLevel, Rarity _rarity, RewardsRegistry _reward)
	{
		LootTable table = Resources.Load<LootTable>(_lootTablePath);
		if (table == null)
		{
			Debug.LogError("ChestRewardGenerator: no loot table " + _lootTablePath);
			return;
		}
		for (int roll = 0; roll < _rolls; roll++)
		{
			List<LootTable.Entry> candidates = table.entries.FindAll(_entry => _rarity == Rarity.NONE || _entry.rarity == _rarity);
			if (!repeatEntries && candidates.Exists(_entry => !given.Contains(_entry)))
			{
				candidates.RemoveAll(_entry => given.Contains(_entry));
			}
			int totalWeight = 0;
			candidates.ForEach(_entry => totalWeight += _entry.weight);
			if (totalWeight <= 0)
			{
				return;
			}
			int pick = Random.Range(0, totalWeight);
			LootTable.Entry entry = candidates.Find(_entry => (pick -= _entry.weight) < 0);
			given.Add(entry);
			AddEntry(entry, _levelOnCurve, _metaLevel, _reward);
		}
	}

	private void AddEntry(LootTable.Entry _entry, bool _levelOnCurve, int _metaLevel, RewardsRegistry _reward)
	{
		ChestReward.ItemOrLootTable item = new ChestReward.ItemOrLootTable { itemOrPath = _entry.path, quantityOrRolls = _entry.quantity, rarity = _entry.rarity };
		switch (_entry.type)
		{
			case OnlineRewardType.HARDCOIN:
				_reward.hardCoins += _entry.quantity;
				break;
			case OnlineRewardType.CONSUMABLE:
				_reward.consumables.Add(item);
				break;
			case OnlineRewardType.STATUE:
				_reward.statues.Add(item);
				break;
			case OnlineRewardType.TRANSMUTABLE:
				_reward.AddResource(GetTransmutationStone(_entry.rarity), _entry.quantity);
				break;
			case OnlineRewardType.FORGESTONE:
				_reward.AddResource(ResourceTypes.FORGESTONE, _entry.quantity);
				break;
			default:
				for (int i = 0; i < _entry.quantity; i++)
				{
					AddEquipable(_entry.path, _entry.rarity, _levelOnCurve, _metaLevel, _reward);
				}
				break;
		}
	}

	private void AddEquipable(string _path, Rarity _rarity, bool _levelOnCurve, int _metaLevel, RewardsRegistry _reward)
	{
		int level = _levelOnCurve
			? Random.Range(_metaLevel - LOOT_TABLE_CURVE_MIN_CLAMP + 1, _metaLevel + LOOT_TABLE_CURVE_MAX_CLAMP + 2)
			: _metaLevel;
		_reward.equipables.Add(new RewardsRegistry.GeneratedItem { path = _path, level = Mathf.Max(1, level), rarity = _rarity });
	}

	private static ResourceTypes GetTransmutationStone(Rarity _rarity)
	{
		return _rarity <= Rarity.R1 ? ResourceTypes.FORGE_TRANSMUTATION_STONE_R1 : ResourceTypes.FORGE_TRANSMUTATION_STONE_R1 + ((int)_rarity - 1);
	}
}
