using System;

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

	public void StoreInPendingRewards()
	{
		GameFSM.gameData.StorePendingReward(this);
	}
}
