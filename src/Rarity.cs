/// <summary>
/// Item rarity, from R1 (common) to R5; NONE means no rarity is set.
/// </summary>
public enum Rarity
{
    NONE,
    R1,
    R2,
    R3,
    R4,
    R5,
}
