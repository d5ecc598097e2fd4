/*
 * Encodes a PingReqMsg as a one-element MessagePack array carrying its 64-bit Timestamp, and
 * decodes it by position. Nil input cannot be decoded and throws. Extra array elements are
 * skipped, and an empty array yields a message whose Timestamp is 0.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class PingReqMsgFormatter : IMessagePackFormatter<global::Models.Msgs.PingReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.PingReqMsg value, MessagePackSerializerOptions options)
        {
            global::MessagePack.IFormatterResolver resolver = options.Resolver;
            // The header count 1 must stay equal to the single Write that follows, or a reader
            // would misalign.
            writer.WriteArrayHeader(1);
            writer.Write(value.Timestamp);
        }

        public global::Models.Msgs.PingReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            global::MessagePack.IFormatterResolver resolver = options.Resolver;
            int length = reader.ReadArrayHeader();
            long timestamp = default;
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // ReadInt64 accepts any MessagePack integer encoding, so a small timestamp
                        // written in a compact form still reads back as a long.
                        timestamp = reader.ReadInt64();
                        continue;
                    default:
                        reader.Skip();
                        continue;
                }
            }

            var __result = new global::Models.Msgs.PingReqMsg();
            __result.Timestamp = timestamp;

            return __result;
        }
    }
}
