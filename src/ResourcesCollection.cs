using System;

/// <summary>
/// A quantity of one resource; as a difference between what is owned and a cost, a negative
/// quantity is what is missing.
/// </summary>
[Serializable]
public class ResourcesCollection<T>
{
	public T type;
	public int quantity;

	public static bool AllPositives(params ResourcesCollection<T>[] _collections)
	{
		return Array.TrueForAll(_collections, _c => _c.quantity >= 0);
	}
}
