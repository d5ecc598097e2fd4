/*
 * Encodes MessageBoardRemoveReceivedItemRspMsg as a two-element array of ErrorCode then ItemId,
 * and decodes the same positions.
 */
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;
using System;
using System.Buffers;

namespace AppCore.Formatters.Models.Msgs
{
	public sealed class MessageBoardRemoveReceivedItemRspMsgFormatter : IMessagePackFormatter<MessageBoardRemoveReceivedItemRspMsg>
	{
		public void Serialize(ref MessagePackWriter writer, MessageBoardRemoveReceivedItemRspMsg value, MessagePackSerializerOptions options)
		{
			IFormatterResolver formatterResolver = options.Resolver;
			// ErrorCode goes first and ItemId second, and Deserialize reads them as int and long
			// at indices 0 and 1.
			writer.WriteArrayHeader(2);
			writer.Write(value.ErrorCode);
			writer.Write(value.ItemId);
		}

		public MessageBoardRemoveReceivedItemRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			if (reader.TryReadNil()) {
				throw new InvalidOperationException("typecode is null, struct not supported");
			}
			IFormatterResolver formatterResolver = options.Resolver;
			int num = reader.ReadArrayHeader();
			int errorCode = 0;
			long itemId = 0L;
			// A short array leaves the missing fields at 0, so a one-element array gives ItemId 0.
			// Index 2 and beyond are skipped.
			for (int i = 0; i < num; i++) {
				switch (i) {
				case 0:
					errorCode = reader.ReadInt32();
					continue;
				case 1:
					itemId = reader.ReadInt64();
					continue;
				}
				reader.Skip();
			}
			return new MessageBoardRemoveReceivedItemRspMsg {
				ErrorCode = errorCode,
				ItemId = itemId
			};
		}
	}
}
