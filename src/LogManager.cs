using UnityEngine;

/// <summary>
/// The game's log, written to the engine's console.
/// </summary>
public static class LogManager
{
	public static void Log(string _message)
	{
		Debug.Log(_message);
	}

	public static void LogWarning(string _message)
	{
		Debug.LogWarning(_message);
	}

	public static void LogError(string _message)
	{
		Debug.LogError(_message);
	}
}
