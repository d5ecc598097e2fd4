/*
 * A MessagePack-serialized message made of a ushort command id plus raw payload bytes, which As<T>
 * deserializes into the command struct T.
 */
using MessagePack;

#pragma warning disable 0169
#pragma warning disable 1591

namespace Common
{
	[MessagePackObject]
	public struct Command
	{
		[Key(0)]
		public ushort Id { get; set; }

		[Key(1)]
		public System.ArraySegment<byte> Bytes { get; set; }

		public T As<T>() where T : struct
		{
			return CommandSerializer.Deserialize<T>(Bytes);
		}
	}
}
