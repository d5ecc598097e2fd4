/*
 * Encodes MessageBoardGetMoreOtherReceivedItemsReqMsg as a two-element array of UserId then
 * ItemId, and decodes those positions.
 */
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;
using System;
using System.Buffers;

namespace AppCore.Formatters.Models.Msgs
{
	public sealed class MessageBoardGetMoreOtherReceivedItemsReqMsgFormatter : IMessagePackFormatter<MessageBoardGetMoreOtherReceivedItemsReqMsg>
	{
		public void Serialize(ref MessagePackWriter writer, MessageBoardGetMoreOtherReceivedItemsReqMsg value, MessagePackSerializerOptions options)
		{
			IFormatterResolver formatterResolver = options.Resolver;
			// UserId is read back with ReadInt32 and ItemId with ReadInt64, so the integer widths
			// on both sides must match the message's property types.
			writer.WriteArrayHeader(2);
			writer.Write(value.UserId);
			writer.Write(value.ItemId);
		}

		public MessageBoardGetMoreOtherReceivedItemsReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			if (reader.TryReadNil()) {
				throw new InvalidOperationException("typecode is null, struct not supported");
			}
			IFormatterResolver formatterResolver = options.Resolver;
			int num = reader.ReadArrayHeader();
			int userId = 0;
			long itemId = 0L;
			// Index 0 fills UserId and index 1 fills ItemId, and anything else is skipped. A
			// missing element leaves its field at 0.
			for (int i = 0; i < num; i++) {
				switch (i) {
				case 0:
					userId = reader.ReadInt32();
					continue;
				case 1:
					itemId = reader.ReadInt64();
					continue;
				}
				reader.Skip();
			}
			return new MessageBoardGetMoreOtherReceivedItemsReqMsg {
				UserId = userId,
				ItemId = itemId
			};
		}
	}
}
