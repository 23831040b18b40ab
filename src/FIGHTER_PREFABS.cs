/// <summary>
/// The parts a fighter object is made with: its stats, its look, its city behaviour.
/// </summary>
public enum FIGHTER_PREFABS
{
	STATS,
	VISUAL,
	CITY,
}
