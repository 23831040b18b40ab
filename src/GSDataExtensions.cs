using GameSparks.Core;

public static class GSDataExtensions
{
	/// <summary>
	/// The number under the key, or the default when it is missing or not a number.
	/// </summary>
	public static int? GetIntSafe(this GSData data, string key, int defaultValue)
	{
		int? value = data.GetInt(key);
		return value.HasValue ? value : defaultValue;
	}
}
