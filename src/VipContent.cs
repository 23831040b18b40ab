/// <summary>
/// The new shop's tab of the VIP subscription.
/// </summary>
public class VipContent : ShopTabContent
{
}
