/*
 * Serializes Common.Command as a two-element MessagePack array, Id then Bytes, and reads it back
 * by array position into a new Command.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Common
{
    public sealed class CommandFormatter : IMessagePackFormatter<global::Common.Command>
    {
        public void Serialize(ref MessagePackWriter writer, global::Common.Command value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.Id);
            // Bytes goes through the ArraySegment<byte> formatter that the options' resolver
            // supplies. GetFormatterWithVerify throws if the resolver has none.
            formatterResolver.GetFormatterWithVerify<ArraySegment<byte>>().Serialize(ref writer, value.Bytes, options);
        }

        public global::Common.Command Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil token here throws rather than producing a Command.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            ushort __Id__ = default(ushort);
            ArraySegment<byte> __Bytes__ = default(ArraySegment<byte>);

            // Elements are matched by index, so their order must mirror Serialize. With a
            // one-element array, Id is set and Bytes stays default(ArraySegment<byte>).
            for (int i = 0; i < length; i++)
            {
                var key = i;
                switch (key)
                {
                    case 0:
                        __Id__ = reader.ReadUInt16();
                        break;
                    case 1:
                        __Bytes__ = formatterResolver.GetFormatterWithVerify<ArraySegment<byte>>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Elements past index 1 are skipped, so longer arrays still read and only
                        // the first two elements are kept.
                        reader.Skip();
                        break;
                }
            }

            var __result__ = new global::Common.Command();
            {
                __result__.Id = __Id__;
                __result__.Bytes = __Bytes__;
            }
            return __result__;
        }
    }
}
