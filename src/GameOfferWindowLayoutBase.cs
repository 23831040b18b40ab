using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A page of the offer window: it shows an offer's title and what its first tier gives; the items
/// that a page lists are kept in itemsShown.
/// </summary>
public class GameOfferWindowLayoutBase : MonoBehaviour
{
	public Text titleText;
	public List<ChestReward.ItemOrLootTable> itemsShown = new List<ChestReward.ItemOrLootTable>();

	protected GameOffer currentOffer;
	protected ChestReward.ChestRewardInfo offerContent;
	protected string offerIdToAnalitycs;

	public virtual void Open(GameOffer _offer, string _titleKey, bool _openFromStore)
	{
		currentOffer = _offer;
		offerContent = _offer.content.offer1;
		offerIdToAnalitycs = _offer.properties.id;
		titleText.text = RebornLocalization.Get(_titleKey);
		gameObject.SetActive(true);
	}

	public virtual void Close(bool _withAnimation = true)
	{
		itemsShown.Clear();
		gameObject.SetActive(false);
	}

	public virtual void RestartContent()
	{
		gameObject.SetActive(false);
	}
}
