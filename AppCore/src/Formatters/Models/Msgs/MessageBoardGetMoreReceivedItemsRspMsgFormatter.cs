/*
 * Encodes MessageBoardGetMoreReceivedItemsRspMsg as a two-element array of ErrorCode then Items,
 * and decodes the same layout. The list is handled by the resolver's List<MessageBoardItem>
 * formatter.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;
using Models.Msgs;
using System;
using System.Buffers;
using System.Collections.Generic;

namespace AppCore.Formatters.Models.Msgs
{
	public sealed class MessageBoardGetMoreReceivedItemsRspMsgFormatter : IMessagePackFormatter<MessageBoardGetMoreReceivedItemsRspMsg>
	{
		public void Serialize(ref MessagePackWriter writer, MessageBoardGetMoreReceivedItemsRspMsg value, MessagePackSerializerOptions options)
		{
			IFormatterResolver resolver = options.Resolver;
			// The header count of 2 must equal the number of values written after it, or a reader
			// would misframe the data that follows.
			writer.WriteArrayHeader(2);
			writer.Write(value.ErrorCode);
			resolver.GetFormatterWithVerify<List<MessageBoardItem>>().Serialize(ref writer, value.Items, options);
		}

		public MessageBoardGetMoreReceivedItemsRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			if (reader.TryReadNil()) {
				throw new InvalidOperationException("typecode is null, struct not supported");
			}
			IFormatterResolver resolver = options.Resolver;
			int num = reader.ReadArrayHeader();
			int errorCode = 0;
			List<MessageBoardItem> items = null;
			// A one-element array yields ErrorCode with Items null, so callers can receive a null
			// list. Indices from 2 up are skipped.
			for (int i = 0; i < num; i++) {
				switch (i) {
				case 0:
					errorCode = reader.ReadInt32();
					continue;
				case 1:
					items = resolver.GetFormatterWithVerify<List<MessageBoardItem>>().Deserialize(ref reader, options);
					continue;
				}
				reader.Skip();
			}
			return new MessageBoardGetMoreReceivedItemsRspMsg {
				ErrorCode = errorCode,
				Items = items
			};
		}
	}
}
