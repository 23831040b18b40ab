/// <summary>
/// A booster's prefab: its definition is a booster's.
/// </summary>
public class ConsumableBoosterPrefab : ConsumableItemPrefab
{
    public BoosterItemDefinition consumableDef = new BoosterItemDefinition();

    public override ConsumableItemDefinition GetConsumableItemDefinition()
    {
        return consumableDef;
    }

    public BoosterItemDefinition GetBoosterItemDefinition()
    {
        return consumableDef;
    }
}
