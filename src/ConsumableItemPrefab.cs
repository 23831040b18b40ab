using UnityEngine;

/// <summary>
/// A consumable's prefab: its definition and its icon.
/// </summary>
public class ConsumableItemPrefab : MonoBehaviour
{
    public Sprite consumableIcon;

    [SerializeField]
    private ConsumableItemDefinition m_definition = new ConsumableItemDefinition();

    public virtual ConsumableItemDefinition GetConsumableItemDefinition()
    {
        return m_definition;
    }

    public Rarity GetRarity()
    {
        return GetConsumableItemDefinition().rarity;
    }
}
