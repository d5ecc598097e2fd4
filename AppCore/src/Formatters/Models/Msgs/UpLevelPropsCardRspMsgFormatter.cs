/*
 * Converts an UpLevelPropsCardRspMsg to and from a two-element MessagePack array: the integer
 * ErrorCode at index 0, then the DefineName string at index 1 through the resolver's string
 * formatter.
 */
using Models.Msgs;
using MessagePack;
using MessagePack.Formatters;
using System;
using Models;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class UpLevelPropsCardRspMsgFormatter : IMessagePackFormatter<UpLevelPropsCardRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, UpLevelPropsCardRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            // The string must stay second, because Deserialize reads index 0 as an integer and
            // index 1 with the string formatter.
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DefineName, options);
        }

        public UpLevelPropsCardRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
if (reader.TryReadNil())
{
    throw new InvalidOperationException("typecode is null, struct not supported");
}

var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(int);
            var __DefineName__ = default(string);

            // An array holding only ErrorCode leaves DefineName null. Elements past index 1 are
            // skipped so the reader ends after the array.
            for (int i = 0; i < length; i++)
            {
                switch (i)
    {
        case 0:
            __ErrorCode__ = reader.ReadInt32();
            break;
        case 1:
            __DefineName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
            break;
        default:
            reader.Skip();
            break;
    }
            }

            var ____result = new UpLevelPropsCardRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            ____result.DefineName = __DefineName__;
            return ____result;
        }
    }
}
