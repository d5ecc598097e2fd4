/*
 * Encodes MessageBoardMakeTopRspMsg as a two-element array of ErrorCode then ItemId, and decodes
 * the same positions.
 */
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;
using System;
using System.Buffers;

namespace AppCore.Formatters.Models.Msgs
{
	public sealed class MessageBoardMakeTopRspMsgFormatter : IMessagePackFormatter<MessageBoardMakeTopRspMsg>
	{
		public void Serialize(ref MessagePackWriter writer, MessageBoardMakeTopRspMsg value, MessagePackSerializerOptions options)
		{
			IFormatterResolver formatterResolver = options.Resolver;
			// ErrorCode leads, as in the other response formatters here, and is read back with
			// ReadInt32. ItemId follows as a 64-bit integer.
			writer.WriteArrayHeader(2);
			writer.Write(value.ErrorCode);
			writer.Write(value.ItemId);
		}

		public MessageBoardMakeTopRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			if (reader.TryReadNil()) {
				throw new InvalidOperationException("typecode is null, struct not supported");
			}
			IFormatterResolver formatterResolver = options.Resolver;
			int num = reader.ReadArrayHeader();
			int errorCode = 0;
			long itemId = 0L;
			// Missing trailing elements leave ErrorCode or ItemId at 0, and indices from 2 up are
			// skipped.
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
			return new MessageBoardMakeTopRspMsg {
				ErrorCode = errorCode,
				ItemId = itemId
			};
		}
	}
}
