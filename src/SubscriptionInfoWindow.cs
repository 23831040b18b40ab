using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The VIP subscription's page in the old shop: what VIP gives and a subscribe button that asks for
/// confirmation before buying. Closing it goes back to the shop's items when the shop opened it.
/// </summary>
public class SubscriptionInfoWindow : MonoBehaviour
{
	public RebornButton subscribeButton;
	public RebornButton closeButton;
	public VipShopAdButton vipBanner;

	private GladiatorShopWindows shop;
	private bool backToShop;

	private void OnEnable()
	{
		subscribeButton.OnClickEvent += OnSubscribe;
		closeButton.OnClickEvent += OnClose;
	}

	private void OnDisable()
	{
		subscribeButton.OnClickEvent -= OnSubscribe;
		closeButton.OnClickEvent -= OnClose;
	}

	public void Open(GladiatorShopWindows _shop, bool _backToShop)
	{
		shop = _shop;
		backToShop = _backToShop;
		gameObject.SetActive(true);
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}

	private void OnSubscribe(GameObject _source)
	{
		shop.OpenSubscriptionConfirmationWindow(ShopManager.Instance.GetSubscriptionItem());
	}

	private void OnClose(GameObject _source)
	{
		Close();
		if (backToShop)
		{
			shop.SubscriptionWindowClosed();
		}
		else
		{
			shop.Close();
		}
	}
}
