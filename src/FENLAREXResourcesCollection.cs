using System;

/// <summary>
/// A quantity of one of the player's resources (a cost, a reward).
/// </summary>
[Serializable]
public class FENLAREXResourcesCollection : ResourcesCollection<ResourceTypes>
{
	public FENLAREXResourcesCollection()
	{
	}

	public FENLAREXResourcesCollection(ResourceTypes _type, int _quantity)
	{
		type = _type;
		quantity = _quantity;
	}
}
