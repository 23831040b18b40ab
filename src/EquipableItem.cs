using UnityEngine;

/// <summary>
/// An item's model in the scene, made by FENLAREXEquipableItemManager from its data.
/// </summary>
public class EquipableItem : MonoBehaviour
{
	public EquipableItemPrefab itemPrefab;
}
