/// <summary>
/// The new shop's tab of the new fighters' statues.
/// </summary>
public class GetNewFighterContent : ShopTabContent
{
}
