/// <summary>
/// What a bonus improves: the fighters' stats, production speed, or healing and training time.
/// </summary>
public enum BonusTypes
{
	FIGHTER_STATS,
	PRODUCTION_SPEED,
	HEALING_TRAINING_TIME,
}
