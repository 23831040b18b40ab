/// <summary>
/// The new shop's tab of the fighters' customization.
/// </summary>
public class CustomizeContent : ShopTabContent
{
}
