using System;

namespace Models
{
	/// <summary>
	/// Holds bounds only; nothing here checks that MinValue is not above MaxValue.
	/// </summary>
	public class Range<T>
    {
		/// <summary>
		/// 最小值
		/// </summary>
		public T MinValue { get; set; }

		/// <summary>
		/// 最大值
		/// </summary>
		public T MaxValue { get; set; }
	}
}
