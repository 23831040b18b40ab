using System;

/// <summary>
/// An offer as the server defines it: an event offer that runs from its start to its end date (UTC,
/// in milliseconds since 1970, as the server's dates), in three price tiers, each an in-app product
/// with its featured, highlighted and random rewards.
/// </summary>
[Serializable]
public class OnlineOfferDefinition
{
	public string id;
	public long startDate;
	public long endDate;
	public Offer cheapOffer;
	public Offer normalOffer;
	public Offer premiumOffer;

	[Serializable]
	public class Offer
	{
		public string inAppId;
		public ChestReward.ChestRewardInfo featuredRewards = new ChestReward.ChestRewardInfo();
		public ChestReward.ChestRewardInfo highlightRewards = new ChestReward.ChestRewardInfo();
		public ChestReward.ChestRewardInfo randomRewards = new ChestReward.ChestRewardInfo();
	}

	public DateTime StartDateTime { get { return DateTimeOffset.FromUnixTimeMilliseconds(startDate).UtcDateTime; } }

	public DateTime EndDateTime { get { return DateTimeOffset.FromUnixTimeMilliseconds(endDate).UtcDateTime; } }
}
