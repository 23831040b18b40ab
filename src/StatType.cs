/// <summary>
/// A fighter's stats, as the statue windows show them.
/// </summary>
public enum StatType
{
    ATTACK,
    DEFENSE,
    HEALTH,
    ARMOR,
    MOVEMENT_POINTS,
    DAMAGE
}
