/// <summary>
/// Why the player has a general bonus.
/// </summary>
public enum GeneralBonusReason
{
	VIPPLAYER,
}
