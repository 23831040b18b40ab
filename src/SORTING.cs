/// <summary>
/// The orders a list of gladiators can be shown in.
/// </summary>
public enum SORTING
{
	NAME,
}
