/// <summary>
/// The kinds of items: weapons, armour, and the forge's wildcards.
/// </summary>
public enum EquipableType
{
	WEAPON,
	ARMOR,
	FORGEWILDCARD,
}
