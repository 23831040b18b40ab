using System;
using System.Globalization;

/// <summary>
/// An offer as the server defines it: an event offer that runs from its start to its end date, in
/// three price tiers, each an in-app product with its featured, highlighted and random rewards.
/// </summary>
[Serializable]
public class OnlineOfferDefinition
{
	public string id;
	public string startDate;
	public string endDate;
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

	public DateTime StartDateTime { get { return ParseDate(startDate); } }

	public DateTime EndDateTime { get { return ParseDate(endDate); } }

	// The dates are in UTC, as the server time.
	private static DateTime ParseDate(string _date)
	{
		return DateTime.Parse(_date, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
	}
}
