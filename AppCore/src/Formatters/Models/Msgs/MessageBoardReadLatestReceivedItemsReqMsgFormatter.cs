/*
 * Encodes MessageBoardReadLatestReceivedItemsReqMsg as a one-element array holding ItemId and
 * decodes it by position.
 */
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;
using System;
using System.Buffers;

namespace AppCore.Formatters.Models.Msgs
{
	public sealed class MessageBoardReadLatestReceivedItemsReqMsgFormatter : IMessagePackFormatter<MessageBoardReadLatestReceivedItemsReqMsg>
	{
		public void Serialize(ref MessagePackWriter writer, MessageBoardReadLatestReceivedItemsReqMsg value, MessagePackSerializerOptions options)
		{
			IFormatterResolver formatterResolver = options.Resolver;
			writer.WriteArrayHeader(1);
			// ItemId is written as a 64-bit integer and read back at index 0 with ReadInt64.
			writer.Write(value.ItemId);
		}

		public MessageBoardReadLatestReceivedItemsReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			if (reader.TryReadNil()) {
				throw new InvalidOperationException("typecode is null, struct not supported");
			}
			IFormatterResolver formatterResolver = options.Resolver;
			int num = reader.ReadArrayHeader();
			long itemId = 0L;
			// If the array is empty, ItemId stays 0. Every element beyond the first is skipped
			// rather than rejected, so longer arrays still decode.
			for (int i = 0; i < num; i++) {
				if (i == 0) {
					itemId = reader.ReadInt64();
				}
				else {
					reader.Skip();
				}
			}
			return new MessageBoardReadLatestReceivedItemsReqMsg {
				ItemId = itemId
			};
		}
	}
}
