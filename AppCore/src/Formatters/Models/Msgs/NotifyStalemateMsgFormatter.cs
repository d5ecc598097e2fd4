/*
 * Encodes a notice holding one int Union as a one-element MessagePack array and decodes it by
 * position into a new message.
 */
using System;
using System.Buffers;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models.Msgs
{

    public sealed class NotifyStalemateMsgFormatter : IMessagePackFormatter<global::Models.Msgs.NotifyStalemateMsg>
    {

        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.NotifyStalemateMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // The single value is still wrapped in an array of one, so Union 2 goes on the wire as
            // a one-element array holding 2. Later fields can be appended behind it.
            writer.WriteArrayHeader(1);
            writer.Write(value.Union);
        }

        public global::Models.Msgs.NotifyStalemateMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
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

            var ____result = new global::Models.Msgs.NotifyStalemateMsg();
            ____result.Union = __Union__;
            return ____result;
        }
    }

}
