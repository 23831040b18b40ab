using UnityEngine;

/// <summary>
/// Finds the items' prefab data by their path.
/// </summary>
public class FENLAREXEquipableItemManager
{
	private static FENLAREXEquipableItemManager instance;

	public static FENLAREXEquipableItemManager Instance
	{
		get
		{
			if (instance == null)
				instance = new FENLAREXEquipableItemManager();
			return instance;
		}
	}

	public EquipableItemPrefab GetItemPrefabObjectData(string _path)
	{
		return Resources.Load<EquipableItemPrefab>(_path);
	}
}
