using System;

/// <summary>
/// A bundle of the new shop: which bundle, the store product that sells it and the chest it gives.
/// </summary>
[Serializable]
public class GladiatorOfferStructure
{
	public NewOffers offer;
	public string inGameItemName;
	public ChestReward.ChestRewardInfo reward = new ChestReward.ChestRewardInfo();

	public ChestReward.ChestRewardInfo GetChestReward()
	{
		return reward;
	}
}
