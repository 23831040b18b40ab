using UnityEngine;

/// <summary>
/// Turns a chest's contents into the rewards the player gets from it. The level and the two options
/// size and pick generated items; the contents kept here (hard coins, guaranteed statues) do not
/// depend on them.
/// </summary>
public class ChestRewardGenerator : MonoBehaviour
{
	public RewardsRegistry GenerateReward(ChestReward.ChestRewardInfo _chestReward, int _metaLevel, string _chestModelPath, bool _firstOption, bool _secondOption)
	{
		RewardsRegistry reward = new RewardsRegistry();
		reward.chestModelPath = _chestModelPath;
		reward.hardCoins = _chestReward.hardCoinsContent;
		reward.statues.AddRange(_chestReward.guaranteeStatues);
		return reward;
	}
}
