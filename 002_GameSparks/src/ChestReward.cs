using System;

/// <summary>
/// A chest's reward: what the chest holds, from which the reward is generated.
/// </summary>
public class ChestReward
{
	[Serializable]
	public class ChestRewardInfo
	{
		public int hardCoinsContent;
	}
}
