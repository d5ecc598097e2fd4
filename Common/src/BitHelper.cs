/*
 * Reads and sets single bits of an int. For example, GetBit(5, 2) is true because 5 is 101, and
 * SetBit(5, 0, false) gives 4.
 */
namespace Common
{
	public static class BitHelper
	{
		public static bool GetBit(int value, int index)
		{
			return ((value >> index) & 1) == 1;
		}
		public static void SetBit(ref int value, int index, bool bit)
		{
			value = SetBit(value, index, bit);
		}
		public static int SetBit(int value, int index, bool bit)
		{
			if (bit)
				value |= 1 << index;
			else
				value &= ~(1 << index);
			return value;
		}
	}
}
