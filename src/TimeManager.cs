using System;
using GameSparks.Core;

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

	/// <summary>
	/// The backend's time, which the city's timed tasks and bonuses run on.
	/// </summary>
	public DateTime GetServerTime()
	{
		return GSServer.Now;
	}

	/// <summary>
	/// This device's clock, in UTC.
	/// </summary>
	public DateTime GetUTCNow()
	{
		return DateTime.UtcNow;
	}
}
