/*
 * Writes a RemoveHintRspMsg as the array [ErrorCode] and reads it back, taking slot 0 as the code
 * and skipping any other slots.
 */
using MessagePack;
using MessagePack.Formatters;
using System;
using Models.Msgs;
using Models;
using Network;

namespace AppCore.Formatters.Models.Msgs
{
	public sealed class RemoveHintRspMsgFormatter : IMessagePackFormatter<RemoveHintRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, RemoveHintRspMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.ErrorCode);
        }
        public RemoveHintRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil throws InvalidOperationException; an array, even an empty one, always produces
            // a message.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            IFormatterResolver formatterResolver = options.Resolver;
            int num = reader.ReadArrayHeader();
            int errorCode = 0;
            for (int i = 0; i < num; i++)
            {
                if (i == 0)
                {
                    // ReadInt32 accepts any stored integer in int range, for example an error code
                    // of 3 written as a one-byte fixint.
                    errorCode = reader.ReadInt32();
                }
                else
                {
                    reader.Skip();
                }
            }
            return new RemoveHintRspMsg { ErrorCode = errorCode };
        }
    }
}
