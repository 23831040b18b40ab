/// <summary>
/// The new shop's tab of the hard coin packs.
/// </summary>
public class HardCoinsContent : ShopTabContent
{
}
