/*
 * Tests whether an integer lies between MinValue and MaxValue, both ends inclusive.
 */
using System;

namespace Models
{ 
	public class RangeInt : Range<int>
	{
		public bool In(int value)
        {
			return value >= MinValue && value <= MaxValue;
        }
	}
}
