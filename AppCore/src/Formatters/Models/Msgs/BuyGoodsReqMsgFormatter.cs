/*
 * Reads and writes BuyGoodsReqMsg as a one-element MessagePack array carrying DefineName. The
 * string is handled by the resolver's string formatter in both directions. Values are matched by
 * array position, so index 0 must mean DefineName on both sides.
 */
using System;
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class BuyGoodsReqMsgFormatter : IMessagePackFormatter<BuyGoodsReqMsg>
    {
        public void Serialize(
            ref MessagePackWriter writer,
            BuyGoodsReqMsg value,
            MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;

            writer.WriteArrayHeader(1);
            // The string goes through the resolver's formatter, so the options in use decide how
            // it is encoded.
            FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Serialize(ref writer, value.DefineName, options);
        }

        public BuyGoodsReqMsg Deserialize(
            ref MessagePackReader reader,
            MessagePackSerializerOptions options)
        {
            // A nil where the array header should be raises InvalidOperationException.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;

            var length = reader.ReadArrayHeader();
            string _DefineName = default(string);
            

            // An empty array leaves DefineName null; ["a", 1] gives "a" and skips the 1.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        _DefineName = FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.BuyGoodsReqMsg();
            ____result.DefineName = _DefineName;
            

            return ____result;
        }
    }
}
