/*
 * Encodes MessageBoardRemoveReceivedItemReqMsg as a one-element array holding ItemId and decodes
 * it by position.
 */
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;
using System;
using System.Buffers;

namespace AppCore.Formatters.Models.Msgs
{
	public sealed class MessageBoardRemoveReceivedItemReqMsgFormatter : IMessagePackFormatter<MessageBoardRemoveReceivedItemReqMsg>
	{
		public void Serialize(ref MessagePackWriter writer, MessageBoardRemoveReceivedItemReqMsg value, MessagePackSerializerOptions options)
		{
			IFormatterResolver formatterResolver = options.Resolver;
			writer.WriteArrayHeader(1);
			// ItemId is the only field, and Deserialize reads it from index 0 with ReadInt64.
			writer.Write(value.ItemId);
		}

		public MessageBoardRemoveReceivedItemReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			if (reader.TryReadNil()) {
				throw new InvalidOperationException("typecode is null, struct not supported");
			}
			IFormatterResolver formatterResolver = options.Resolver;
			int num = reader.ReadArrayHeader();
			long itemId = 0L;
			// A zero-length array produces ItemId 0. Any elements after the first are skipped, so
			// fields appended later do not break this reader.
			for (int i = 0; i < num; i++) {
				if (i == 0) {
					itemId = reader.ReadInt64();
				}
				else {
					reader.Skip();
				}
			}
			return new MessageBoardRemoveReceivedItemReqMsg {
				ItemId = itemId
			};
		}
	}
}
