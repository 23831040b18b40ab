/// <summary>
/// The kinds of perks a player can own.
/// </summary>
public enum PerkType
{
	MAX_ORBS_PETITION,
}
