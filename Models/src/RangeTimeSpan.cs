/*
 * Builds a TimeSpan from hour, minute and second and tests it against the inclusive range.
 */
using System;

namespace Models
{
    public class RangeTimeSpan : Range<TimeSpan>
    {
		public bool In(int hour, int minute, int second)
        {
			TimeSpan span = new TimeSpan(hour, minute, second);
			return span >= MinValue && span <= MaxValue;
        }
    }
}
