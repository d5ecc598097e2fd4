/*
 * Encodes MessageBoardReadLatestReceivedItemsRspMsg as a one-element array holding only ErrorCode
 * and decodes it by position.
 */
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;
using System;
using System.Buffers;

namespace AppCore.Formatters.Models.Msgs
{
	public sealed class MessageBoardReadLatestReceivedItemsRspMsgFormatter : IMessagePackFormatter<MessageBoardReadLatestReceivedItemsRspMsg>
	{
		public void Serialize(ref MessagePackWriter writer, MessageBoardReadLatestReceivedItemsRspMsg value, MessagePackSerializerOptions options)
		{
			IFormatterResolver formatterResolver = options.Resolver;
			// Only the error code travels in this response. The array header must stay at 1 to
			// match the single value written.
			writer.WriteArrayHeader(1);
			writer.Write(value.ErrorCode);
		}

		public MessageBoardReadLatestReceivedItemsRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			if (reader.TryReadNil()) {
				throw new InvalidOperationException("typecode is null, struct not supported");
			}
			IFormatterResolver formatterResolver = options.Resolver;
			int num = reader.ReadArrayHeader();
			int errorCode = 0;
			// An empty array yields ErrorCode 0, and any extra elements are skipped without being
			// read.
			for (int i = 0; i < num; i++) {
				if (i == 0) {
					errorCode = reader.ReadInt32();
				}
				else {
					reader.Skip();
				}
			}
			return new MessageBoardReadLatestReceivedItemsRspMsg {
				ErrorCode = errorCode
			};
		}
	}
}
