using System;

/// <summary>
/// A building of the player's city as the save keeps it: its id, its kind (the building's component)
/// and its level.
/// </summary>
[Serializable]
public class BuildingData
{
	public string id;
	public string type;
	public int level = 1;
	/// <summary>
	/// For a statue: the id of the building that its bonus goes to.
	/// </summary>
	public string targetId;
}
