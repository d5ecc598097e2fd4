/*
 * Encodes MessageBoardGetMoreOtherReceivedItemsRspMsg as a three-element array of ErrorCode,
 * UserId and Items, and decodes it by index. The item list is handled by the resolver's
 * List<MessageBoardItem> formatter.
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
	public sealed class MessageBoardGetMoreOtherReceivedItemsRspMsgFormatter : IMessagePackFormatter<MessageBoardGetMoreOtherReceivedItemsRspMsg>
	{
		public void Serialize(ref MessagePackWriter writer, MessageBoardGetMoreOtherReceivedItemsRspMsg value, MessagePackSerializerOptions options)
		{
			IFormatterResolver resolver = options.Resolver;
			// The list is the last element here, after ErrorCode and UserId, so its decoding
			// cannot shift where the two integers are read.
			writer.WriteArrayHeader(3);
			writer.Write(value.ErrorCode);
			writer.Write(value.UserId);
			// GetFormatterWithVerify throws when the resolver cannot supply a formatter for the
			// list type.
			resolver.GetFormatterWithVerify<List<MessageBoardItem>>().Serialize(ref writer, value.Items, options);
		}

		public MessageBoardGetMoreOtherReceivedItemsRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			if (reader.TryReadNil()) {
				throw new InvalidOperationException("typecode is null, struct not supported");
			}
			IFormatterResolver resolver = options.Resolver;
			int num = reader.ReadArrayHeader();
			int errorCode = 0;
			int userId = 0;
			List<MessageBoardItem> items = null;
			// A two-element array gives ErrorCode and UserId with Items null, and a four-element
			// array has its fourth element skipped.
			for (int i = 0; i < num; i++) {
				switch (i) {
				case 0:
					errorCode = reader.ReadInt32();
					continue;
				case 1:
					userId = reader.ReadInt32();
					continue;
				case 2:
					items = resolver.GetFormatterWithVerify<List<MessageBoardItem>>().Deserialize(ref reader, options);
					continue;
				}
				reader.Skip();
			}
			return new MessageBoardGetMoreOtherReceivedItemsRspMsg {
				ErrorCode = errorCode,
				UserId = userId,
				Items = items
			};
		}
	}
}
