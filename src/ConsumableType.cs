/// <summary>
/// What a consumable does; a booster works for a while (its BoosterType says on what).
/// </summary>
public enum ConsumableType
{
    HEALING,
    TRAINING,
    XP,
    BOOSTER,
}
