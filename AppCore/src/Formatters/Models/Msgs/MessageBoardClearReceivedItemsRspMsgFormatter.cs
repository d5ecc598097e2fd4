/*
 * Encodes MessageBoardClearReceivedItemsRspMsg as a one-element array holding ErrorCode and
 * decodes it by position.
 */
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;
using System;
using System.Buffers;

namespace AppCore.Formatters.Models.Msgs
{
	public sealed class MessageBoardClearReceivedItemsRspMsgFormatter : IMessagePackFormatter<MessageBoardClearReceivedItemsRspMsg>
	{
		public void Serialize(ref MessagePackWriter writer, MessageBoardClearReceivedItemsRspMsg value, MessagePackSerializerOptions options)
		{
			IFormatterResolver formatterResolver = options.Resolver;
			// Deserialize reads element 0 with ReadInt32, so the wire integer has to fit in an
			// int.
			writer.WriteArrayHeader(1);
			writer.Write(value.ErrorCode);
		}

		public MessageBoardClearReceivedItemsRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			if (reader.TryReadNil()) {
				throw new InvalidOperationException("typecode is null, struct not supported");
			}
			IFormatterResolver formatterResolver = options.Resolver;
			int num = reader.ReadArrayHeader();
			int errorCode = 0;
			// An empty array decodes to ErrorCode 0, which cannot be told apart from an encoded 0.
			// Later elements are skipped.
			for (int i = 0; i < num; i++) {
				if (i == 0) {
					errorCode = reader.ReadInt32();
				}
				else {
					reader.Skip();
				}
			}
			return new MessageBoardClearReceivedItemsRspMsg {
				ErrorCode = errorCode
			};
		}
	}
}
