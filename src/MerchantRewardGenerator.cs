/// <summary>
/// Generates the rewards of the store's and the merchant's chests, sized for the fighters' level.
/// </summary>
public class MerchantRewardGenerator : ChestRewardGenerator
{
	public RewardsRegistry GenerateReward(ChestReward.ChestRewardInfo _chestReward, int _metaLevel, string _chestModelPath)
	{
		return GenerateReward(_chestReward, _metaLevel, _chestModelPath, false, false);
	}
}
