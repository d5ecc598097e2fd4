/*
 * Encodes a ConfirmPayOrderRspMsg as a one-element MessagePack array holding only ErrorCode, and
 * decodes it the same way.
 */
using MessagePack;
using MessagePack.Formatters;
using System;
using Models.Msgs;
using Models;
using Network;

namespace AppCore.Formatters.Models.Msgs
{
	public sealed class ConfirmPayOrderRspMsgFormatter : IMessagePackFormatter<ConfirmPayOrderRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ConfirmPayOrderRspMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver formatterResolver = options.Resolver;
            // Even a single field is wrapped in an array, so the reader must expect an array
            // header, not a bare integer.
            writer.WriteArrayHeader(1);
            writer.Write(value.ErrorCode);
        }
        public ConfirmPayOrderRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            IFormatterResolver formatterResolver = options.Resolver;
            int num = reader.ReadArrayHeader();
            int errorCode = 0;
            for (int i = 0; i < num; i++)
            {
                // Slot 0 is the error code and every other slot is skipped; an empty array leaves
                // ErrorCode at 0.
                if (i == 0)
                {
                    errorCode = reader.ReadInt32();
                }
                else
                {
                    reader.Skip();
                }
            }
            return new ConfirmPayOrderRspMsg { ErrorCode = errorCode };
        }
    }
}
