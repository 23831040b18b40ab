/// <summary>
/// The "type" of a clan-war script message, as the server numbers it.
/// </summary>
public enum ClanWarEventType
{
	ArenaStateChange,
	ConfigurationChange,
	Order
}
