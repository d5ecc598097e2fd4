/*
 * Serializes RefreshStockGoodsesReqMsg as a one-element MessagePack array holding Type, a
 * Models.StockGoodsType value. Unlike the plain ints in the other messages, Type is written and
 * read through the resolver's formatter for its type. How it appears on the wire therefore depends
 * on the resolver in the options.
 */
using System;
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class RefreshStockGoodsesReqMsgFormatter : IMessagePackFormatter<RefreshStockGoodsesReqMsg>
    {
        public void Serialize(
            ref MessagePackWriter writer,
            RefreshStockGoodsesReqMsg value,
            MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;

            writer.WriteArrayHeader(1);
            // Both sides must use resolvers that format StockGoodsType the same way, or the value
            // read back will differ or the read will fail.
            FormatterResolverExtensions.GetFormatterWithVerify<global::Models.StockGoodsType>(formatterResolver).Serialize(ref writer, value.Type, options);
        }

        public RefreshStockGoodsesReqMsg Deserialize(
            ref MessagePackReader reader,
            MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;

            var length = reader.ReadArrayHeader();
            // With an empty array, Type is never assigned and keeps this default.
            var _Type = default(global::Models.StockGoodsType);
            

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        _Type = FormatterResolverExtensions.GetFormatterWithVerify<global::Models.StockGoodsType>(formatterResolver).Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        // Further entries are skipped, so the returned message reflects index 0
                        // only.
                        break;
                }
            }

            var ____result = new global::Models.Msgs.RefreshStockGoodsesReqMsg();
            ____result.Type = _Type;
            

            return ____result;
        }
    }
}
