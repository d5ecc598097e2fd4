/*
 * Converts a ReadMailRspMsg to and from a one-entry MessagePack array whose only entry is the
 * integer ErrorCode. Both methods depend on ErrorCode sitting at index 0.
 */
using System;
using MessagePack;
using MessagePack.Formatters;
using Models;
using Models.Msgs;
using System.Buffers;
using AppCore.Formatters.Models;
namespace AppCore.Formatters.Models.Msgs
{
    public sealed class ReadMailRspMsgFormatter : IMessagePackFormatter<global::Models.Msgs.ReadMailRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.ReadMailRspMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.ErrorCode);
        }

        public global::Models.Msgs.ReadMailRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil value in the stream causes an InvalidOperationException, not a null result.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            IFormatterResolver formatterResolver = options.Resolver;
            int num = reader.ReadArrayHeader();
            int errorCode = default(int);
            // Each entry is consumed exactly once, either read as ErrorCode at index 0 or skipped,
            // so the reader ends just past the array whatever its length.
            for (int i = 0; i < num; i++)
            {
                int num2 = i;
                switch (num2)
                {
                    case 0:
                        errorCode = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            return new global::Models.Msgs.ReadMailRspMsg
            {
                ErrorCode = errorCode
            };
        }
    }
}
