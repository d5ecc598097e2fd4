/*
 * Tests whether a DateTime lies between MinValue and MaxValue, both ends inclusive.
 */
using System;

namespace Models
{
    public class RangeDateTime : Range<DateTime>
    {
		public bool In(DateTime time)
        {
			return time >= MinValue && time <= MaxValue;
        }
    }
}
