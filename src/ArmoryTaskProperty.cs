/// <summary>
/// The armory's item slots: those each level adds.
/// </summary>
public class ArmoryTaskProperty : FENLAREXTaskProperty
{
	public int[] maxItemsAllowed;

	/// <summary>
	/// The slots of a level: those of the levels up to it.
	/// </summary>
	public int GetTotalSlotsForLevel(int _level)
	{
		int slots = 0;
		for (int i = 0; i < _level && i < maxItemsAllowed.Length; i++)
			slots += maxItemsAllowed[i];
		return slots;
	}
}
