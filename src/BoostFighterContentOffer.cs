using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One bundle of the boost tab: its name, its coins and the button that buys it.
/// </summary>
public class BoostFighterContentOffer : MonoBehaviour
{
	public Text nameText;
	public Text hardCoinsText;
	public GladiatorHeroesShopItemButton buyButton;

	public GladiatorOfferStructure offer { get; private set; }

	public void Initialize(GladiatorOfferStructure _offer)
	{
		offer = _offer;
		gameObject.SetActive(true);
		nameText.text = RebornLocalization.Get(_offer.offer.ToString());
		hardCoinsText.text = _offer.GetChestReward().hardCoinsContent.ToString();
		buyButton.ChangeItem(ShopManager.Instance.ShopItems.Find(_item => _item.inGameItemName == _offer.inGameItemName));
	}

	public void Close()
	{
		offer = null;
		gameObject.SetActive(false);
	}
}
