using System;

/// <summary>
/// A booster's definition: a consumable of type BOOSTER that speeds up its BoosterType for its
/// duration in hours.
/// </summary>
[Serializable]
public class BoosterItemDefinition : ConsumableItemDefinition
{
    public BoosterType boosterType;
    public float duration;

    public override string GetFormattedValue()
    {
        return boosterType == BoosterType.HEALING ? string.Format("{0} %", value * 100f) : string.Format("{0}", value * 100f);
    }

    public string GetFormmatedDuration()
    {
        return duration.ToString();
    }
}
