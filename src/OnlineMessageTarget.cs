/// <summary>
/// The audience an online message names; its one value targets an individual.
/// </summary>
public enum OnlineMessageTarget
{
	TARGET_INDIVIDUAL
}
