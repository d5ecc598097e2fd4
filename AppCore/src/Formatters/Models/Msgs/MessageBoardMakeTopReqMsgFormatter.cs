/*
 * Encodes MessageBoardMakeTopReqMsg as a one-element array holding ItemId and decodes it by
 * position.
 */
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;
using System;
using System.Buffers;

namespace AppCore.Formatters.Models.Msgs
{
	public sealed class MessageBoardMakeTopReqMsgFormatter : IMessagePackFormatter<MessageBoardMakeTopReqMsg>
	{
		public void Serialize(ref MessagePackWriter writer, MessageBoardMakeTopReqMsg value, MessagePackSerializerOptions options)
		{
			IFormatterResolver formatterResolver = options.Resolver;
			// Deserialize treats index 0 as ItemId, so any new field must be appended after it.
			writer.WriteArrayHeader(1);
			writer.Write(value.ItemId);
		}

		public MessageBoardMakeTopReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			if (reader.TryReadNil()) {
				throw new InvalidOperationException("typecode is null, struct not supported");
			}
			IFormatterResolver formatterResolver = options.Resolver;
			int num = reader.ReadArrayHeader();
			long itemId = 0L;
			// An empty array gives ItemId 0. Elements past the first are skipped, which leaves the
			// reader positioned after the whole array.
			for (int i = 0; i < num; i++) {
				if (i == 0) {
					itemId = reader.ReadInt64();
				}
				else {
					reader.Skip();
				}
			}
			return new MessageBoardMakeTopReqMsg {
				ItemId = itemId
			};
		}
	}
}
