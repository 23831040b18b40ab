using Reborn.TaskManaging;

/// <summary>
/// The task tuning of a city building: the cost of each of its levels, and what finishing its tasks
/// early costs.
/// </summary>
public class FENLAREXTaskProperty : TaskProperties<TaskTypes>
{
	public FENLAREXResourcesCollection[] levels;
}
