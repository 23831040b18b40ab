using System;

/// <summary>
/// An item the player owns: its prefab's path, its forge level and the XP gathered inside that
/// level.
/// </summary>
[Serializable]
public class EquipableItemData
{
	public string objPath;
	public int forgeLevel;
	public int xp;

	public EquipableItemData()
	{
	}

	public EquipableItemData(string _objPath)
	{
		objPath = _objPath;
	}

	public int GetForgeLevel()
	{
		return forgeLevel;
	}

	public int GetXpCurrentLevel()
	{
		return xp;
	}

	public void SetLevel(int _level)
	{
		forgeLevel = _level;
	}

	public void SetExp(int _xp)
	{
		xp = _xp;
	}
}
