using System;

/// <summary>
/// A warehouse of the city: how much of its resources it stores at each level, and how many
/// warehouses each headquarters level allows.
/// </summary>
public class Warehouse : Building
{
	public ResourceTypes[] storedResources;
	public int[] capacityByLevel;
	public int[] maxBuildingsByHqLevel;

	/// <summary>
	/// The capacity for a resource at a level (from 0); 0 for a resource it does not store.
	/// </summary>
	public int GetCapacity(ResourceTypes _resource, int _level)
	{
		return Array.IndexOf(storedResources, _resource) >= 0 ? capacityByLevel[_level] : 0;
	}

	public int GetMaxBuildings(int _hqLevel)
	{
		return maxBuildingsByHqLevel[_hqLevel];
	}
}
