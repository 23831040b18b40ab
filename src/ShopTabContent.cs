using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A tab of the new shop: it shows its products' buy buttons, filled from the store when it opens.
/// </summary>
public class ShopTabContent : MonoBehaviour
{
	public List<GladiatorHeroesShopItemButton> itemButtons = new List<GladiatorHeroesShopItemButton>();

	public void Open()
	{
		gameObject.SetActive(true);
		foreach (GladiatorHeroesShopItemButton button in itemButtons)
		{
			button.Init();
		}
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}
}
