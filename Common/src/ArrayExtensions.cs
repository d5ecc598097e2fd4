/*
 * Extension methods that wrap an array, whole or in part, in an ArraySegment over the same storage
 * without copying it.
 */
using System;

namespace Common
{
	public static class ArrayExtensions
	{
		public static ArraySegment<T> AsSegment<T>(this T[] array)
		{
			return new ArraySegment<T>(array, 0, array.Length);
		}

		public static ArraySegment<T> AsSegment<T>(this T[] array, int offset, int count)
		{
			return new ArraySegment<T>(array, offset, count);
		}
	}
}
