/*
 * Serializes CreateFamilyRspMsg as a two-element MessagePack array, the int ErrorCode first and
 * then the Family object written by whatever formatter the resolver returns for Family, and reads
 * it back by position. Trailing elements are skipped so longer arrays still decode.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;
using Models.Msgs;
using System;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class CreateFamilyRspMsgFormatter : IMessagePackFormatter<CreateFamilyRspMsg>
    {

        public void Serialize(ref MessagePackWriter writer, CreateFamilyRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            // Family is nested as a single value in slot 1; its inner layout belongs to the Family
            // formatter, so changes there alter this message's bytes without touching this class.
            formatterResolver.GetFormatterWithVerify<Family>().Serialize(ref writer, value.Family, options);
        }

        public CreateFamilyRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var _ErrorCode = default(int);
            // A one-element array leaves Family null while still setting ErrorCode.
            var _Family = default(Family);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        _ErrorCode = reader.ReadInt32();
                        break;
                    case 1:
                        _Family = formatterResolver.GetFormatterWithVerify<Family>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new CreateFamilyRspMsg();
            ____result.ErrorCode = _ErrorCode;
            ____result.Family = _Family;
            return ____result;
        }
    }
}
