/// <summary>
/// The kinds of content of a chest or an online offer, as its reward rows and loot tables name them.
/// </summary>
public enum OnlineRewardType
{
    HARDCOIN,
    CONSUMABLE,
    STATUE,
    EQUIPABLE,
    TRANSMUTABLE,
    FORGESTONE,
    RANDOM,
    FIXEDEQUIPABLE,
}
