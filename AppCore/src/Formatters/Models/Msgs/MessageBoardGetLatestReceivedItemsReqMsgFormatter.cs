/*
 * Encodes MessageBoardGetLatestReceivedItemsReqMsg as a two-element array of IsEmpty then
 * TopItemId, and decodes the same positions.
 */
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;
using System;
using System.Buffers;

namespace AppCore.Formatters.Models.Msgs
{
	public sealed class MessageBoardGetLatestReceivedItemsReqMsgFormatter : IMessagePackFormatter<MessageBoardGetLatestReceivedItemsReqMsg>
	{
		public void Serialize(ref MessagePackWriter writer, MessageBoardGetLatestReceivedItemsReqMsg value, MessagePackSerializerOptions options)
		{
			IFormatterResolver formatterResolver = options.Resolver;
			// IsEmpty goes out as a MessagePack boolean and TopItemId as a 64-bit integer.
			// Deserialize expects exactly these kinds at indices 0 and 1.
			writer.WriteArrayHeader(2);
			writer.Write(value.IsEmpty);
			writer.Write(value.TopItemId);
		}

		public MessageBoardGetLatestReceivedItemsReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			if (reader.TryReadNil()) {
				throw new InvalidOperationException("typecode is null, struct not supported");
			}
			IFormatterResolver formatterResolver = options.Resolver;
			int num = reader.ReadArrayHeader();
			bool isEmpty = false;
			long topItemId = 0L;
			// For a one-element array only IsEmpty is set and TopItemId stays 0. ReadBoolean at
			// index 0 throws if the data there is not a boolean.
			for (int i = 0; i < num; i++) {
				switch (i) {
				case 0:
					isEmpty = reader.ReadBoolean();
					continue;
				case 1:
					topItemId = reader.ReadInt64();
					continue;
				}
				reader.Skip();
			}
			return new MessageBoardGetLatestReceivedItemsReqMsg {
				IsEmpty = isEmpty,
				TopItemId = topItemId
			};
		}
	}
}
