using System;
using UnityEngine;

/// <summary>
/// The window that shows rewards waiting to be collected.
/// </summary>
public class PendingRewardsWindow : MonoBehaviour
{
	public RewardsRegistry rewardsRegistry;

	public virtual void Open(RewardsRegistry _rewardsRegistry)
	{
		rewardsRegistry = _rewardsRegistry;
		gameObject.SetActive(true);
	}

	// Collecting: the hard coins and the gifts (each names its resource) go to the resources, and each
	// statue is applied as a reward; a statue refused here (outside the city) that asks to be kept
	// stays pending with the registry. Then the window closes and the game is saved.
	public RebornButton collectButton;

	private void Start()
	{
		collectButton.OnClickEvent += _source => Collect();
	}

	public virtual void Collect()
	{
		FENLAREXResourcesManager.Instance.TryAdd(ResourceTypes.HARD_COIN, rewardsRegistry.hardCoins);
		rewardsRegistry.hardCoins = 0;
		foreach (Com.EvriNor.Common.Base.GiftManager.Gift gift in rewardsRegistry.gifts)
		{
			FENLAREXResourcesManager.Instance.TryAdd((ResourceTypes)Enum.Parse(typeof(ResourceTypes), gift.type), gift.quantity);
		}
		rewardsRegistry.gifts.Clear();
		// A chest's stones go to the resources too; its items and consumables stay pending, to be
		// placed where they belong.
		foreach (System.Collections.Generic.KeyValuePair<string, int> resource in rewardsRegistry.resources)
		{
			FENLAREXResourcesManager.Instance.TryAdd((ResourceTypes)Enum.Parse(typeof(ResourceTypes), resource.Key), resource.Value);
		}
		rewardsRegistry.resources.Clear();
		rewardsRegistry.statues.RemoveAll(ApplyStatue);
		if (rewardsRegistry.statues.Count + rewardsRegistry.equipables.Count + rewardsRegistry.consumables.Count == 0)
		{
			GameFSM.gameData.pendingRewards.Remove(rewardsRegistry);
		}
		gameObject.SetActive(false);
		SaveGameManager.Instance.SaveGame();
	}

	/// <summary>
	/// False when the statue is to stay pending.
	/// </summary>
	private bool ApplyStatue(ChestReward.ItemOrLootTable _statue)
	{
		StatueSO statue = Resources.Load<StatueSO>(_statue.itemOrPath);
		RewardCollection reward = new RewardCollection { rewardType = statue, quantity = _statue.quantityOrRolls };
		string error = statue.CanApplyReward(reward, false);
		if (error == null)
		{
			statue.ApplyReward(reward, "PENDING_REWARDS");
		}
		else
		{
			Debug.Log("PendingRewardsWindow: " + statue.id + " not applied: " + error);
		}
		return error == null || !statue.storeAsPendingIfErrorExist;
	}
}
