/*
 * Encodes MessageBoardClearReceivedItemsReqMsg as an empty MessagePack array that carries no
 * fields, and accepts an array of any length on the way back.
 */
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;
using System;
using System.Buffers;

namespace AppCore.Formatters.Models.Msgs
{
	public sealed class MessageBoardClearReceivedItemsReqMsgFormatter : IMessagePackFormatter<MessageBoardClearReceivedItemsReqMsg>
	{
		public void Serialize(ref MessagePackWriter writer, MessageBoardClearReceivedItemsReqMsg value, MessagePackSerializerOptions options)
		{
			IFormatterResolver formatterResolver = options.Resolver;
			writer.WriteArrayHeader(0);
		}

		public MessageBoardClearReceivedItemsReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			if (reader.TryReadNil()) {
				throw new InvalidOperationException("typecode is null, struct not supported");
			}
			IFormatterResolver formatterResolver = options.Resolver;
			int num = reader.ReadArrayHeader();
			// Each element of a non-empty array is skipped, so the reader ends past the whole
			// value.
			for (int i = 0; i < num; i++) {
				reader.Skip();
			}
			// No instance is built here. default is null for a reference type and the zero value
			// for a struct.
			return default(MessageBoardClearReceivedItemsReqMsg);
		}
	}
}
