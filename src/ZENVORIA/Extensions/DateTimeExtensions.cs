/*
 * Converts between DateTime values and whole seconds counted from the Unix epoch, in both
 * directions.
 */
using System;
using System.Runtime.CompilerServices;

namespace ZENVORIA.Extensions
{
	public static class DateTimeExtensions
	{
		public static long ToUnixTime(this DateTime date)
		{
			// Subtraction ignores DateTimeKind, so a local time is counted as if it were UTC;
			// Convert rounds halves to even, so 2.5 seconds gives 2.
			return Convert.ToInt64((date - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds);
		}

		public static DateTime FromUnixTime(this long unixTime)
		{
			DateTime dateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
			return dateTime.AddSeconds(unixTime);
		}
	}
}
