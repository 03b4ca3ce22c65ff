using System;

public class IdleTime
{
	public static DateTime GetTime()
	{
		return DateTime.Now;
	}

	/// <summary>
	/// The seasonal timeline on offer: 1000 (Halloween) in October, 1001 (Winter) in December,
	/// -1 otherwise.
	/// </summary>
	public static int SeasonalTimelineNumber()
	{
		switch (GetTime().Month)
		{
		case 10:
			return 1000;
		case 12:
			return 1001;
		default:
			return -1;
		}
	}
}
