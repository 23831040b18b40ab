namespace Reborn.TaskManaging
{
	/// <summary>
	/// The state of a timed task: running, done when its time is up, cancelled, or finished early for
	/// hard coins.
	/// </summary>
	public enum Status
	{
		ACTIVE,
		COMPLETED,
		CANCELLED,
		QUICK_COMPLETED,
	}
}
