using System;

namespace VALVAVEL.Utils
{
	public static class VALVAVEL_Extensions
	{
		/// <summary>
		/// The start of the first given day after the date, one to seven days on.
		/// </summary>
		public static DateTime GetNextDayOfWeek(DayOfWeek day, DateTime from)
		{
			int days = ((int)day - (int)from.DayOfWeek + 6) % 7 + 1;
			return from.Date.AddDays(days);
		}

		/// <summary>
		/// The enum value the text names, or the default when it names none.
		/// </summary>
		public static T ToEnum<T>(this string value, T defaultValue) where T : struct
		{
			T result;
			return Enum.TryParse(value, out result) ? result : defaultValue;
		}

		public static void InvokeSafe(this Action action)
		{
			if (action != null)
				action();
		}
	}
}
