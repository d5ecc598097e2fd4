/*
 * Serializes command structs with MessagePack through a pooled scratch buffer, and deserializes
 * them from a byte segment.
 */
using System;
using System.IO;
using MessagePack;

namespace Common
{
	public static class CommandSerializer
	{
		public const int MaxBufferSize = 8192;

		public static ArraySegment<byte> Serialize<T>(ref T command) where T : struct
		{
			var bytes = Singleton<ByteArrayPool>.Instance.RentSegment(MaxBufferSize);
			try
			{
				// The stream wraps the fixed 8192-byte buffer and cannot grow, so a command must
				// serialize within that size. Only the first Position bytes are taken out before
				// finally returns the buffer.
				using (var ms = new MemoryStream(bytes.Array, bytes.Offset, bytes.Count))
				{
					MessagePackSerializer.Serialize(ms, command);
					return bytes.AsSpan(0, (int)ms.Position).ToArrayByPool();
				}
			}
			finally
			{
				Singleton<ByteArrayPool>.Instance.Return(bytes);
			}
		}

		public static T Deserialize<T>(ArraySegment<byte> bytes) where T : struct
		{
			return MessagePackSerializer.Deserialize<T>(bytes);
		}
	}
}
