/// <summary>
/// The new shop's tab of the consumables.
/// </summary>
public class ConsumablesContent : ShopTabContent
{
}
