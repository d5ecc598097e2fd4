/*
 * Encodes a notice made of an int Union and a 64-bit ChongLieJinShouDurationMs as a two-element
 * MessagePack array, and decodes it by position into a new message.
 */
using System;
using System.Buffers;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models.Msgs
{

    public sealed class NotifyStalemateChongLieMsgFormatter : IMessagePackFormatter<global::Models.Msgs.NotifyStalemateChongLieMsg>
    {

        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.NotifyStalemateChongLieMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.Union);
            // The duration is a long on both sides. writer.Write picks the smallest MessagePack
            // integer form, so a value of 3000 takes three bytes rather than nine.
            writer.Write(value.ChongLieJinShouDurationMs);
        }

        public global::Models.Msgs.NotifyStalemateChongLieMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                // A nil message throws instead of decoding to null.
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __Union__ = default(int);
            // A payload holding only Union leaves ChongLieJinShouDurationMs at 0.
            var __ChongLieJinShouDurationMs__ = default(long);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __Union__ = reader.ReadInt32();
                        break;
                    case 1:
                        __ChongLieJinShouDurationMs__ = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.NotifyStalemateChongLieMsg();
            ____result.Union = __Union__;
            ____result.ChongLieJinShouDurationMs = __ChongLieJinShouDurationMs__;
            return ____result;
        }
    }

}
