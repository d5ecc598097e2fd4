/*
 * Encodes a notice carrying one LinePoint position as a single-element MessagePack array and
 * decodes it back, delegating the point itself to the resolver's LinePoint formatter.
 */
using System;
using System.Buffers;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models.Msgs
{

    public sealed class NotifyGetScoreBombMsgFormatter : IMessagePackFormatter<global::Models.Msgs.NotifyGetScoreBombMsg>
    {

        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.NotifyGetScoreBombMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // The position is wrapped in its own one-element array rather than written bare, so
            // the receiver reads the outer header before reaching the point's own encoding.
            formatterResolver.GetFormatterWithVerify<global::Models.LinePoint>().Serialize(ref writer, value.GetAtPosition, options);
        }

        public global::Models.Msgs.NotifyGetScoreBombMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // If the array is empty, GetAtPosition keeps default(LinePoint) and the nested
            // formatter is never called.
            var __GetAtPosition__ = default(global::Models.LinePoint);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __GetAtPosition__ = formatterResolver.GetFormatterWithVerify<global::Models.LinePoint>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.NotifyGetScoreBombMsg();
            ____result.GetAtPosition = __GetAtPosition__;
            return ____result;
        }
    }

}
