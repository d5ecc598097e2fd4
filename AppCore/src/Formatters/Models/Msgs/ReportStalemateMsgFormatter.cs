/*
 * Encodes a report holding one int Union as a one-element MessagePack array and decodes it by
 * position into a new message. Its layout is identical to the stalemate notice's, so the bytes
 * alone do not say which of the two messages they carry.
 */
using System;
using System.Buffers;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models.Msgs
{

    public sealed class ReportStalemateMsgFormatter : IMessagePackFormatter<global::Models.Msgs.ReportStalemateMsg>
    {

        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.ReportStalemateMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.Union);
        }

        public global::Models.Msgs.ReportStalemateMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                // A nil in place of the report throws an InvalidOperationException.
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // An empty array leaves Union at 0, and elements after the first are skipped.
            var __Union__ = default(int);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __Union__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.ReportStalemateMsg();
            ____result.Union = __Union__;
            return ____result;
        }
    }

}
