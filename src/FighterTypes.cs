/// <summary>
/// The fighter classes (by their weapons), the heroes, and ALL for any class.
/// </summary>
public enum FighterTypes
{
	SWORD_SHIELD,
	DUAL_WEAPON,
	SPEAR,
	TWO_HANDED,
	HERO,
	ALL,
}
