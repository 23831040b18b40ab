using System;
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

	// The colours that tell the rarities apart, from NONE to R5.
	private static readonly Color[] rarityColors = { Color.white, new Color(0.6f, 0.6f, 0.6f), new Color(0.3f, 0.8f, 0.3f), new Color(0.2f, 0.5f, 1f), new Color(0.7f, 0.3f, 0.9f), new Color(1f, 0.6f, 0.1f) };

	public Color GetColorForRarity(Rarity _rarity)
	{
		return rarityColors[(int)_rarity];
	}

	/// <summary>
	/// Makes the item's model (a 2D item's with its sprite) and hands it on; null if the item's data is
	/// missing. An empty name leaves the model the item's.
	/// </summary>
	public void CreateItemAsync(EquipableItemData _data, Action<EquipableItem> _callback, bool _showModel = true, string _name = "")
	{
		EquipableItemPrefab prefab = GetItemPrefabObjectData(_data.objPath);
		EquipableItem item = null;
		if (prefab != null)
		{
			GameObject model = new GameObject(string.IsNullOrEmpty(_name) ? prefab.name : _name);
			model.SetActive(_showModel);
			if (prefab.equipmentInfo.is2D)
			{
				model.AddComponent<SpriteRenderer>();
			}
			item = model.AddComponent<EquipableItem>();
			item.itemPrefab = prefab;
		}
		_callback(item);
	}
}
