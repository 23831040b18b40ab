public class HiringGladiatorsEntity : AbstractEntity 
{
	#region IABSTRACTENTITY Implementation

	/// <summary>
	/// Gets the identifier.
	/// </summary>
    public override string GetId()
	{
		// Fixed id shared by every instance, so the task limit counts all hiring tasks together.
		return "HIRING_GLADIATORS_ENTITY_ID";
	}

	/// <summary>
	/// How many equal HIRING_GLADIATORS_ENTITY_ID is allowed at the same time.
	/// </summary>
	public override int GetMaxActivesTasks()
	{
		// Only one hiring task may be active at a time.
		return 1;
	}

	#endregion
}
