/*
 * Static holder of a server time in whole seconds since 1970, with a check that tells whether two
 * such times fall on different local calendar days.
 */
using System;


using UnityEngine;
public class  TimeHelper
{
	static public int _serverTime = 0;

	public static void SetTime (int serverTime)
	{
		_serverTime = serverTime;
	}
	
	public static bool IsInited()
	{
		// Counts as set only once a positive time has been stored.
		return 0 < _serverTime; 
	}
	
	public static int GetTime ()
	{
		return _serverTime; 
	}



	public static bool IsDifferentDay (int time1, int time2)
	{
		DateTime date1 = _GetTime (time1);
		DateTime date2 = _GetTime (time2);
		bool result = date1.Year==date2.Year;
		
		if (result) {
			result = date1.Month == date2.Month;
		}
		
		if (result) {
			result = date1.Day == date2.Day;
		}
		
		return !result;
	
	
	}
	
	static DateTime _GetTime (int time)
	{
		DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime (new DateTime (1970, 1, 1));  
		// Appending seven zeros turns seconds into 100-nanosecond ticks: 5 becomes 50000000 ticks,
		// which is five seconds.
		long ms = long.Parse (time + "0000000");
		TimeSpan timespan = new TimeSpan (ms);
		startTime = startTime.Add (timespan);
		
		return startTime;
	}
	
}
