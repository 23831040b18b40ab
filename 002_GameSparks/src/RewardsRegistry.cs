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
}
