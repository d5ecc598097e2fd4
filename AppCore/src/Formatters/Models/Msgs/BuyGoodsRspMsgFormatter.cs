/*
 * Encodes BuyGoodsRspMsg as a two-element MessagePack array, ErrorCode first and DefineName
 * second, and decodes it by walking the array index by index. Missing trailing entries leave
 * defaults and extra entries are skipped. A shorter or longer array therefore still parses, as
 * long as the first positions keep their meaning.
 */
using System;
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class BuyGoodsRspMsgFormatter : IMessagePackFormatter<BuyGoodsRspMsg>
    {
        public void Serialize(
            ref MessagePackWriter writer,
            BuyGoodsRspMsg value,
            MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;

            writer.WriteArrayHeader(2);
            // The int is written directly in MessagePack's compact integer form; the string is
            // then passed to the resolver.
            writer.Write(value.ErrorCode);
            FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Serialize(ref writer, value.DefineName, options);
        }

        public BuyGoodsRspMsg Deserialize(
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
            string _DefineName = default(string);
            

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // ReadInt32 throws if the entry is not an integer that fits in an int.
                        _ErrorCode = reader.ReadInt32();
                        break;
                    case 1:
                        _DefineName = FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.BuyGoodsRspMsg();
            // With input [3], this gives ErrorCode 3 and DefineName null.
            ____result.ErrorCode = _ErrorCode;            ____result.DefineName = _DefineName;
            

            return ____result;
        }
    }
}
