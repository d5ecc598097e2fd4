/*
 * Encodes MessageBoardGetLatestReceivedItemsRspMsg as a three-element array of ErrorCode, Items
 * and ReadItemId, and decodes it by index. Items goes through the resolver's
 * List<MessageBoardItem> formatter, so the item layout is defined by that formatter.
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
	public sealed class MessageBoardGetLatestReceivedItemsRspMsgFormatter : IMessagePackFormatter<MessageBoardGetLatestReceivedItemsRspMsg>
	{
		public void Serialize(ref MessagePackWriter writer, MessageBoardGetLatestReceivedItemsRspMsg value, MessagePackSerializerOptions options)
		{
			IFormatterResolver resolver = options.Resolver;
			writer.WriteArrayHeader(3);
			writer.Write(value.ErrorCode);
			// Items sits between the two integers. The list formatter must consume exactly its own
			// value, or ReadItemId is read from the wrong place.
			resolver.GetFormatterWithVerify<List<MessageBoardItem>>().Serialize(ref writer, value.Items, options);
			writer.Write(value.ReadItemId);
		}

		public MessageBoardGetLatestReceivedItemsRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			if (reader.TryReadNil()) {
				throw new InvalidOperationException("typecode is null, struct not supported");
			}
			IFormatterResolver resolver = options.Resolver;
			int num = reader.ReadArrayHeader();
			int errorCode = 0;
			// Items stays null and ReadItemId stays 0 when the array ends before them.
			List<MessageBoardItem> items = null;
			long readItemId = 0L;
			for (int i = 0; i < num; i++) {
				switch (i) {
				case 0:
					errorCode = reader.ReadInt32();
					continue;
				case 1:
					items = resolver.GetFormatterWithVerify<List<MessageBoardItem>>().Deserialize(ref reader, options);
					continue;
				case 2:
					readItemId = reader.ReadInt64();
					continue;
				}
				reader.Skip();
			}
			return new MessageBoardGetLatestReceivedItemsRspMsg {
				ErrorCode = errorCode,
				Items = items,
				ReadItemId = readItemId
			};
		}
	}
}
