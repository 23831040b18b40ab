/// <summary>
/// The page the shop opens on: the regular store, the VIP subscription, an offer or the hard coins.
/// </summary>
public enum ShopOpenModes
{
	REGULAR,
	VIP,
	OFFER,
	GEMS
}
