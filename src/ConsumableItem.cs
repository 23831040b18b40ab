using UnityEngine;

/// <summary>
/// A consumable's model in the scene, made by FENLAREXConsumableItemManager from its prefab.
/// </summary>
public class ConsumableItem : MonoBehaviour
{
    public ConsumableItemPrefab itemPrefab;
}
