using System;

/// <summary>
/// Shows what a chest gave (the merchant's, the free VIP chest, an event offer's). Collecting gives
/// it as the pending rewards are given; what cannot be placed at once (items, consumables, a statue
/// refused here) waits with the pending rewards. Closing tells the listeners.
/// </summary>
public class MerchantRewardsWindow : PendingRewardsWindow
{
	public event Action OnClose;

	public void Open(RewardsRegistry _rewardsRegistry, string _chestPath)
	{
		_rewardsRegistry.chestModelPath = _chestPath;
		Open(_rewardsRegistry);
	}

	public override void Collect()
	{
		if (!GameFSM.gameData.pendingRewards.Contains(rewardsRegistry))
		{
			rewardsRegistry.StoreInPendingRewards();
		}
		base.Collect();
		if (OnClose != null)
		{
			OnClose();
		}
	}
}
