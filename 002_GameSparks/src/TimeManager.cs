using System;

/// <summary>
/// The clock that online timings are measured with.
/// </summary>
public class TimeManager
{
	private static TimeManager instance;

	public static TimeManager Instance
	{
		get
		{
			if (instance == null)
				instance = new TimeManager();
			return instance;
		}
	}

	public DateTime GetServerTime()
	{
		return DateTime.UtcNow;
	}
}
