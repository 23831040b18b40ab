using System;
using System.Collections.Generic;

/// <summary>
/// A chest's reward: what the chest holds, from which the reward is generated.
/// </summary>
public class ChestReward
{
	[Serializable]
	public class ChestRewardInfo
	{
		public int hardCoinsContent;
		public List<ItemOrLootTable> guaranteeStatues = new List<ItemOrLootTable>();
		// Consumables, equipables (loot tables rolled at the chest's level), transmutation stones by
		// rarity, forge stones, random rolls of loot tables and fixed equipables by path.
		public List<ItemOrLootTable> guaranteeConsumables = new List<ItemOrLootTable>();
		public List<ItemOrLootTable> guaranteeEquipable = new List<ItemOrLootTable>();
		public List<ItemOrLootTable> guaranteeTransmutable = new List<ItemOrLootTable>();
		public List<ItemOrLootTable> guaranteeForgeStone = new List<ItemOrLootTable>();
		public List<ItemOrLootTable> ramdomContent = new List<ItemOrLootTable>();
		public List<ItemOrLootTable> fixedItems = new List<ItemOrLootTable>();
		// Boosters, resources and customization wild cards, as the store's offers list them.
		public List<ItemOrLootTable> guaranteeBoosters = new List<ItemOrLootTable>();
		public List<ItemOrLootTable> guaranteeResources = new List<ItemOrLootTable>();
		public List<ItemOrLootTable> guaranteeCustomizationWildCard = new List<ItemOrLootTable>();
	}

	/// <summary>
	/// An item (or a loot table to roll) by its resource path, with its quantity (or rolls) and rarity.
	/// </summary>
	[Serializable]
	public class ItemOrLootTable
	{
		public string itemOrPath;
		public int quantityOrRolls;
		public Rarity rarity;
	}
}
