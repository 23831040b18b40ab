using System;
using UnityEngine;

/// <summary>
/// Shows what a chest gave (the merchant's, the free VIP chest, an event offer's). Collecting closes
/// it: the hard coins and the stones go to the player's resources at once, the statues, items and
/// consumables to the pending rewards, to be placed where they belong.
/// </summary>
public class MerchantRewardsWindow : PendingRewardsWindow
{
	public event Action OnClose;

	public RebornButton collectButton;

	public void Open(RewardsRegistry _rewardsRegistry, string _chestPath)
	{
		_rewardsRegistry.chestModelPath = _chestPath;
		Open(_rewardsRegistry);
		collectButton.OnClickEvent -= Collect;
		collectButton.OnClickEvent += Collect;
	}

	private void Collect(GameObject _source)
	{
		FENLAREXResourcesManager.Instance.TryAdd(ResourceTypes.HARD_COIN, rewardsRegistry.hardCoins);
		rewardsRegistry.hardCoins = 0;
		foreach (string resource in rewardsRegistry.resources.Keys)
		{
			FENLAREXResourcesManager.Instance.TryAdd((ResourceTypes)Enum.Parse(typeof(ResourceTypes), resource), rewardsRegistry.resources[resource]);
		}
		rewardsRegistry.resources.Clear();
		if (rewardsRegistry.statues.Count + rewardsRegistry.equipables.Count + rewardsRegistry.consumables.Count > 0)
		{
			rewardsRegistry.StoreInPendingRewards();
		}
		gameObject.SetActive(false);
		if (OnClose != null)
		{
			OnClose();
		}
	}
}
