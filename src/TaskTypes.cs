/// <summary>
/// What a timed task of the city does; NONE is a gladiator without a task.
/// </summary>
public enum TaskTypes
{
	NONE,
	INVALID,
	PRODUCTION,
	HEALING,
	HIRING,
}
