/*
 * Converts a DateTime to milliseconds since the Unix epoch and reads the current UTC time in that
 * form.
 */
using System;

namespace BPUtils
{
	public class DateUtils
	{
		public const long DayInMiliSeconds = 24 * 60 * 60 * 1000;
		public static readonly DateTime Jan1St1970 = new DateTime (1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		public static long DateTimeToMillis (DateTime date)
		{
			return (long)(date - Jan1St1970).TotalMilliseconds;
		}

		public static long CurrentTimeMilliseconds {
			get { return DateTimeToMillis (DateTime.UtcNow); }
		}
	}
}
