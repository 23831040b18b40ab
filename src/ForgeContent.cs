/// <summary>
/// The new shop's tab of the forge's stones.
/// </summary>
public class ForgeContent : ShopTabContent
{
}
