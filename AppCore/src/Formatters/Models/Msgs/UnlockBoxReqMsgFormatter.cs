/*
 * Encodes UnlockBoxReqMsg as a one-element array holding BoxId and decodes it by position.
 */
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;
using System;
using System.Buffers;

namespace AppCore.Formatters.Models.Msgs
{
	public sealed class UnlockBoxReqMsgFormatter : IMessagePackFormatter<UnlockBoxReqMsg>
	{
		public void Serialize(ref MessagePackWriter writer, UnlockBoxReqMsg value, MessagePackSerializerOptions options)
		{
			IFormatterResolver formatterResolver = options.Resolver;
			// BoxId is written as a 64-bit integer and read back from index 0 with ReadInt64.
			writer.WriteArrayHeader(1);
			writer.Write(value.BoxId);
		}

		public UnlockBoxReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			// A nil payload throws InvalidOperationException instead of returning null.
			if (reader.TryReadNil()) {
				throw new InvalidOperationException("typecode is null, struct not supported");
			}
			IFormatterResolver formatterResolver = options.Resolver;
			int num = reader.ReadArrayHeader();
			long boxId = 0L;
			// An empty array returns BoxId 0, and elements past the first are skipped.
			for (int i = 0; i < num; i++) {
				if (i == 0) {
					boxId = reader.ReadInt64();
				}
				else {
					reader.Skip();
				}
			}
			return new UnlockBoxReqMsg {
				BoxId = boxId
			};
		}
	}
}
