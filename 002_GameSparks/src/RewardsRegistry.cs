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
