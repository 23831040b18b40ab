/// <summary>
/// What a booster speeds up while it lasts.
/// </summary>
public enum BoosterType
{
    HEALING,
    TRAINING,
    XP,
}
