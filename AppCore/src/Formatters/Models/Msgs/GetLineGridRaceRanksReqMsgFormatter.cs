/*
 * Encodes GetLineGridRaceRanksReqMsg as a one-element MessagePack array holding ChangeTag, and
 * decodes it back by position.
 */
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;
using System;
using System.Buffers;

namespace AppCore.Formatters.Models.Msgs
{
	public sealed class GetLineGridRaceRanksReqMsgFormatter : IMessagePackFormatter<GetLineGridRaceRanksReqMsg>
	{
		public void Serialize(ref MessagePackWriter writer, GetLineGridRaceRanksReqMsg value, MessagePackSerializerOptions options)
		{
			IFormatterResolver formatterResolver = options.Resolver;
			// The element count and order are the wire contract, and Deserialize reads index 0 as
			// ChangeTag.
			writer.WriteArrayHeader(1);
			writer.Write(value.ChangeTag);
		}

		public GetLineGridRaceRanksReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			// A nil value where the array should be throws an exception instead of producing null.
			if (reader.TryReadNil()) {
				throw new InvalidOperationException("typecode is null, struct not supported");
			}
			IFormatterResolver formatterResolver = options.Resolver;
			int num = reader.ReadArrayHeader();
			long changeTag = 0L;
			// Elements past index 0 are skipped, so a longer array still decodes, and an empty
			// array leaves ChangeTag at 0.
			for (int i = 0; i < num; i++) {
				if (i == 0) {
					changeTag = reader.ReadInt64();
				}
				else {
					reader.Skip();
				}
			}
			return new GetLineGridRaceRanksReqMsg {
				ChangeTag = changeTag
			};
		}
	}
}
