/*
 * Encodes MessageBoardGetMoreReceivedItemsReqMsg as a one-element array holding ItemId and decodes
 * it by position.
 */
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;
using System;
using System.Buffers;

namespace AppCore.Formatters.Models.Msgs
{
	public sealed class MessageBoardGetMoreReceivedItemsReqMsgFormatter : IMessagePackFormatter<MessageBoardGetMoreReceivedItemsReqMsg>
	{
		public void Serialize(ref MessagePackWriter writer, MessageBoardGetMoreReceivedItemsReqMsg value, MessagePackSerializerOptions options)
		{
			IFormatterResolver formatterResolver = options.Resolver;
			writer.WriteArrayHeader(1);
			// The writer picks the smallest MessagePack integer form for ItemId, and ReadInt64
			// accepts any of these forms.
			writer.Write(value.ItemId);
		}

		public MessageBoardGetMoreReceivedItemsReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			if (reader.TryReadNil()) {
				throw new InvalidOperationException("typecode is null, struct not supported");
			}
			IFormatterResolver formatterResolver = options.Resolver;
			int num = reader.ReadArrayHeader();
			long itemId = 0L;
			// An empty array returns ItemId 0. Elements after index 0 are skipped, so an array
			// with fields appended by a peer can still be read.
			for (int i = 0; i < num; i++) {
				if (i == 0) {
					itemId = reader.ReadInt64();
				}
				else {
					reader.Skip();
				}
			}
			return new MessageBoardGetMoreReceivedItemsReqMsg {
				ItemId = itemId
			};
		}
	}
}
