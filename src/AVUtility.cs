using System;

public static class AVUtility
{
	/// <summary>
	/// The next time, after from, that the given weekday and time of day come round.
	/// </summary>
	public static DateTime GetNextOccurringDay(DateTime from, DayOfWeek day, TimeSpan timeOfDay)
	{
		int days = ((int)day - (int)from.DayOfWeek + 7) % 7;
		DateTime next = from.Date.AddDays(days) + timeOfDay;
		if (next <= from)
		{
			next = next.AddDays(7);
		}
		return next;
	}
}
