using System;
using System.Collections.Generic;

/// <summary>
/// Rewards given to the player, kept as pending until the player collects them.
/// </summary>
[Serializable]
public class RewardsRegistry
{
	public bool isAGift;
	public string msg;
	public string chestModelPath;
	public int hardCoins;
	public List<ChestReward.ItemOrLootTable> statues = new List<ChestReward.ItemOrLootTable>();
	public List<Com.EvriNor.Common.Base.GiftManager.Gift> gifts = new List<Com.EvriNor.Common.Base.GiftManager.Gift>();

	public void StoreInPendingRewards()
	{
		GameFSM.gameData.StorePendingReward(this);
	}

	// A chest's other contents: consumables by path, equipables with the level and rarity they were
	// generated at, and resources (stones) by ResourceTypes name.
	public List<ChestReward.ItemOrLootTable> consumables = new List<ChestReward.ItemOrLootTable>();
	public List<GeneratedItem> equipables = new List<GeneratedItem>();
	public Dictionary<string, int> resources = new Dictionary<string, int>();

	[Serializable]
	public class GeneratedItem
	{
		public string path;
		public int level;
		public Rarity rarity;
	}

	public void AddResource(ResourceTypes _type, int _quantity)
	{
		int current;
		resources.TryGetValue(_type.ToString(), out current);
		resources[_type.ToString()] = current + _quantity;
	}

	/// <summary>
	/// Adds another registry's contents to this one.
	/// </summary>
	public void Merge(RewardsRegistry _other)
	{
		hardCoins += _other.hardCoins;
		statues.AddRange(_other.statues);
		consumables.AddRange(_other.consumables);
		equipables.AddRange(_other.equipables);
		foreach (KeyValuePair<string, int> resource in _other.resources)
		{
			AddResource((ResourceTypes)Enum.Parse(typeof(ResourceTypes), resource.Key), resource.Value);
		}
	}

	// A purchase's reward: paid for, and its analytics sent with the item's name when it is collected.
	public bool isPayment;
	public bool sendAnalitycs;
	public string analitycsId;

	/// <summary>
	/// The reward's hard coins, taken out of it so that they are given only once.
	/// </summary>
	public int GetNumberOfHardCoinsAndRemoveFromReward()
	{
		int coins = hardCoins;
		hardCoins = 0;
		return coins;
	}
}
