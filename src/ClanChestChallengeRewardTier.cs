/// <summary>
/// The chest a clan total earns: None before it is judged, NoReward below the first goal.
/// </summary>
public enum ClanChestChallengeRewardTier
{
	None,
	NoReward,
	Tier1,
	Tier2,
	Tier3
}
