/*
 * Converts TakeMissionAwardReqMsg to and from a one-element MessagePack array holding the
 * DefineName string, read and written through the resolver's string formatter.
 */
using System;
using Models.Msgs;
using MessagePack;
using MessagePack.Formatters;


namespace AppCore.Formatters.Models.Msgs
{
    public sealed class TakeMissionAwardReqMsgFormatter : IMessagePackFormatter<TakeMissionAwardReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, TakeMissionAwardReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // A null DefineName is written as nil and decodes back to null.
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DefineName, options);
        }
    
        public TakeMissionAwardReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Nil where the array should start throws instead of returning null.
            if (reader.TryReadNil()) {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // Left null if the array has no elements.
            var __DefineName__ = default(string);
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __DefineName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        // Elements after the first are skipped to keep the reader aligned past the
                        // array.
                        break;
                }
            }
            var ____result = new global::Models.Msgs.TakeMissionAwardReqMsg();
            ____result.DefineName = __DefineName__;
            return ____result;
        }
    }
}
