/*
 * Serializes NotifyBuyMoneyGoodsMsg as a two-element MessagePack array of ErrorCode then
 * DefineName, and rebuilds it by reading the array position by position. The integer is handled
 * directly by the writer and reader, while the string goes through the resolver. Both methods
 * depend on the same two-slot order.
 */
using System;
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class NotifyBuyMoneyGoodsMsgFormatter : IMessagePackFormatter<NotifyBuyMoneyGoodsMsg>
    {
        public void Serialize(
            ref MessagePackWriter writer,
            NotifyBuyMoneyGoodsMsg value,
            MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;

            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Serialize(ref writer, value.DefineName, options);
        }

        public NotifyBuyMoneyGoodsMsg Deserialize(
            ref MessagePackReader reader,
            MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;

            // The declared length drives the loop, so for [0] only ErrorCode is read and
            // DefineName stays null.
            var length = reader.ReadArrayHeader();
            var _ErrorCode = default(int);
            string _DefineName = default(string);
            

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        _ErrorCode = reader.ReadInt32();
                        break;
                    case 1:
                        // Index 1 is always treated as a string; a non-string entry there makes
                        // the string formatter throw.
                        _DefineName = FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Deserialize(ref reader, options);
                        break;
                    default:
                        // Positions 2 and up are skipped, so extra fields do not break decoding.
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.NotifyBuyMoneyGoodsMsg();
            ____result.ErrorCode = _ErrorCode;            ____result.DefineName = _DefineName;
            

            return ____result;
        }
    }
}
