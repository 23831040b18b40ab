using UnityEngine;

/// <summary>
/// Something of the city that timed tasks run on or from, known to the tasks by its id.
/// </summary>
public abstract class AbstractEntity : MonoBehaviour
{
	public abstract string GetId();

	/// <summary>
	/// How many tasks may run on this entity at once; 0 is no limit.
	/// </summary>
	public virtual int GetMaxActivesTasks()
	{
		return 0;
	}

	public static AbstractEntity Find(string _id)
	{
		if (string.IsNullOrEmpty(_id))
			return null;
		foreach (AbstractEntity entity in FindObjectsOfType<AbstractEntity>())
		{
			if (entity.GetId() == _id)
				return entity;
		}
		return null;
	}
}
