/// <summary>
/// The state of a clan chest challenge on the server.
/// </summary>
public enum ClanChestCloudState
{
	NONE,
	RUNNING,
	HAS_FINISHED,
	OUT_OF_DATE
}
