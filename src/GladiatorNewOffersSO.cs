using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The new shop's bundles and what each gives, found by bundle or by the product that sells it.
/// </summary>
public class GladiatorNewOffersSO : ScriptableObject
{
	private const string BUNDLE_CHEST_PATH = "Gift_Chest";

	public List<GladiatorOfferStructure> offers = new List<GladiatorOfferStructure>();

	public GladiatorOfferStructure GetOffer(NewOffers _offer)
	{
		return offers.Find(_structure => _structure.offer == _offer);
	}

	/// <summary>
	/// The bundle's reward, generated for the fighters' level and marked as a paid gift.
	/// </summary>
	public RewardsRegistry GetReward(BravoShopItem _item)
	{
		RewardsRegistry reward = ShopManager.Instance.rewardGenerator.GenerateReward(GetStructure(_item).GetChestReward(), GameFSM.gameData.GetFightersTweakedMetalevel(), BUNDLE_CHEST_PATH);
		reward.isAGift = true;
		reward.isPayment = true;
		return reward;
	}

	/// <summary>
	/// True when the bundle gives hard coins and nothing else.
	/// </summary>
	public bool isHardCoinsOnly(BravoShopItem _item)
	{
		ChestReward.ChestRewardInfo reward = GetStructure(_item).GetChestReward();
		return reward.hardCoinsContent > 0 && reward.guaranteeStatues.Count == 0;
	}

	private GladiatorOfferStructure GetStructure(BravoShopItem _item)
	{
		return offers.Find(_structure => _structure.inGameItemName == _item.inGameItemName);
	}
}
