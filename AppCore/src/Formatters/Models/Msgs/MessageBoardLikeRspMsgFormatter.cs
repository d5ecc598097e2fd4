/*
 * Encodes MessageBoardLikeRspMsg as a three-element array of ErrorCode, TargetId and ItemId, and
 * decodes it by index. It carries the same two fields as the like request, after the error code.
 */
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;
using System;
using System.Buffers;

namespace AppCore.Formatters.Models.Msgs
{
	public sealed class MessageBoardLikeRspMsgFormatter : IMessagePackFormatter<MessageBoardLikeRspMsg>
	{
		public void Serialize(ref MessagePackWriter writer, MessageBoardLikeRspMsg value, MessagePackSerializerOptions options)
		{
			IFormatterResolver formatterResolver = options.Resolver;
			// All three elements are integers. ErrorCode and TargetId are read back as int and
			// ItemId as long.
			writer.WriteArrayHeader(3);
			writer.Write(value.ErrorCode);
			writer.Write(value.TargetId);
			writer.Write(value.ItemId);
		}

		public MessageBoardLikeRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			if (reader.TryReadNil()) {
				throw new InvalidOperationException("typecode is null, struct not supported");
			}
			IFormatterResolver formatterResolver = options.Resolver;
			int num = reader.ReadArrayHeader();
			int errorCode = 0;
			int targetId = 0;
			long itemId = 0L;
			// A one-element array, for example, gives ErrorCode alone, with TargetId and ItemId
			// left at 0.
			for (int i = 0; i < num; i++) {
				switch (i) {
				case 0:
					errorCode = reader.ReadInt32();
					continue;
				case 1:
					targetId = reader.ReadInt32();
					continue;
				case 2:
					itemId = reader.ReadInt64();
					continue;
				}
				reader.Skip();
			}
			return new MessageBoardLikeRspMsg {
				ErrorCode = errorCode,
				TargetId = targetId,
				ItemId = itemId
			};
		}
	}
}
