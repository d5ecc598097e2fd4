/*
 * Maps RefreshStockGoodsesRspMsg to a two-element MessagePack array of ErrorCode then Type, and
 * back. ErrorCode is handled directly as an int, while Type goes through the resolver's
 * StockGoodsType formatter. Deserialize assigns by position, so it expects the values in the order
 * Serialize writes them.
 */
using System;
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class RefreshStockGoodsesRspMsgFormatter : IMessagePackFormatter<RefreshStockGoodsesRspMsg>
    {
        public void Serialize(
            ref MessagePackWriter writer,
            RefreshStockGoodsesRspMsg value,
            MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;

            // The header count of two matches the int write and the formatter call below.
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            FormatterResolverExtensions.GetFormatterWithVerify<global::Models.StockGoodsType>(formatterResolver).Serialize(ref writer, value.Type, options);
        }

        public RefreshStockGoodsesRspMsg Deserialize(
            ref MessagePackReader reader,
            MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;

            var length = reader.ReadArrayHeader();
            var _ErrorCode = default(int);
            // Keeps its default when the array has only one entry; for example, [4] gives
            // ErrorCode 4 with Type left at its default.
            var _Type = default(global::Models.StockGoodsType);
            

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        _ErrorCode = reader.ReadInt32();
                        break;
                    case 1:
                        // The Type formatter must read exactly one MessagePack value so that any
                        // later indexes stay aligned.
                        _Type = FormatterResolverExtensions.GetFormatterWithVerify<global::Models.StockGoodsType>(formatterResolver).Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.RefreshStockGoodsesRspMsg();
            ____result.ErrorCode = _ErrorCode;            ____result.Type = _Type;
            

            return ____result;
        }
    }
}
