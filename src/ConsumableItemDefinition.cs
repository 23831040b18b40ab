using System;

/// <summary>
/// A consumable's definition: rarity, what it does and by how much (a share: 0.25 heals 25 %), and
/// whether its model is a 2D sprite.
/// </summary>
[Serializable]
public class ConsumableItemDefinition
{
    public Rarity rarity;
    public ConsumableType type;
    public float value;
    public bool is2D;

    /// <summary>
    /// Healing shows as a percentage ("25 %"), the others as points of the same scale ("25").
    /// </summary>
    public virtual string GetFormattedValue()
    {
        return type == ConsumableType.HEALING ? string.Format("{0} %", value * 100f) : string.Format("{0}", value * 100f);
    }
}
