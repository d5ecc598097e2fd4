/*
 * Encodes MessageBoardLikeReqMsg as a two-element array of TargetId then ItemId, and decodes those
 * positions.
 */
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;
using System;
using System.Buffers;

namespace AppCore.Formatters.Models.Msgs
{
	public sealed class MessageBoardLikeReqMsgFormatter : IMessagePackFormatter<MessageBoardLikeReqMsg>
	{
		public void Serialize(ref MessagePackWriter writer, MessageBoardLikeReqMsg value, MessagePackSerializerOptions options)
		{
			IFormatterResolver formatterResolver = options.Resolver;
			writer.WriteArrayHeader(2);
			// TargetId is read back with ReadInt32 and ItemId with ReadInt64, so indices 0 and 1
			// cannot be swapped without changing both methods.
			writer.Write(value.TargetId);
			writer.Write(value.ItemId);
		}

		public MessageBoardLikeReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			if (reader.TryReadNil()) {
				throw new InvalidOperationException("typecode is null, struct not supported");
			}
			IFormatterResolver formatterResolver = options.Resolver;
			int num = reader.ReadArrayHeader();
			int targetId = 0;
			long itemId = 0L;
			// Missing elements leave TargetId or ItemId at 0, and extra ones are skipped, so an
			// array of three decodes using only the first two.
			for (int i = 0; i < num; i++) {
				switch (i) {
				case 0:
					targetId = reader.ReadInt32();
					continue;
				case 1:
					itemId = reader.ReadInt64();
					continue;
				}
				reader.Skip();
			}
			return new MessageBoardLikeReqMsg {
				TargetId = targetId,
				ItemId = itemId
			};
		}
	}
}
