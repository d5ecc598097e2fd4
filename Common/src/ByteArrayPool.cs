/*
 * A shared pool of byte arrays, bucketed by size in 16-byte steps. Rent rounds the request up,
 * then pops a free array from that bucket or allocates a new one. Return pushes an array back into
 * the bucket its length selects. Counters track outstanding rents and bytes so that DumpLeaks can
 * warn when not everything came back.
 */
using System;
using System.Collections.Generic;

namespace Common
{
	public class ByteArrayPool : Singleton<ByteArrayPool>
	{
		private const int Align = 16;
		/// <summary>
		/// 空闲列表
		/// </summary>
		private readonly List<Stack<byte[]>> _freeChunks = new List<Stack<byte[]>>();
		private readonly object _lock = new object();

		private int _rentCount;
		private long _rentSize;

		public byte[] Rent(int length)
		{
			if (length < 0)
				return null;

			// Example: Rent(20) rounds up to 32 and uses bucket 2, while Rent(0) uses bucket 0 and
			// a zero-length array; a negative length returns null.
			var rem = length % Align;
			if (rem > 0)
				length += Align - rem;

			var index = length / Align;

			lock (_lock)
			{
				_rentCount++;
				// The rounded size is counted here, which matches the array length that Return
				// later subtracts.
				_rentSize += length;
				//确保所需的索引是存在的
				if (index >= _freeChunks.Count)
				{
					while (index >= _freeChunks.Count)
					{
						_freeChunks.Add(null);
					}
				}

				//获取列表
				var freeList = _freeChunks[index];
				if (freeList == null)
				{
					//创建列表
					freeList = new Stack<byte[]>();
					_freeChunks[index] = freeList;
				}
				if (freeList.Count > 0)
				{
					return freeList.Pop();
				}
			}
			//_freeChunks为空创建
			return new byte[length];
		}

		public ArraySegment<byte> RentSegment(int length)
		{
			// The segment keeps the requested length, so RentSegment(20) gives a 20-byte view over
			// a 32-byte array.
			return new ArraySegment<byte>(Rent(length), 0, length);
		}

		public void Return(byte[] array)
		{
			lock (_lock)
			{
				_rentCount--;
				_rentSize -= array.Length;
				var chk = array.Length / Align;
				if (chk < _freeChunks.Count)
				{
					var stack = _freeChunks[chk];
					stack.Push(array);
				}
			}
		}

		public void Return(ArraySegment<byte> segment)
		{
			Return(segment.Array);
		}

		public void DumpLeaks()
		{
			if (_rentCount > 0 || _rentSize > 0)
			{
				Singleton<Logger>.Instance.LogWarning("ByteArrayPool Leaks RentCount: {0}, RentSize: {1}", _rentCount, _rentSize);
			}
		}
	}
}
