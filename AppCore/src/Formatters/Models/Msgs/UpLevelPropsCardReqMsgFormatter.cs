/*
 * Converts an UpLevelPropsCardReqMsg to and from a one-element MessagePack array containing the
 * DefineName string, handled by the resolver's string formatter.
 */
using Models.Msgs;
using MessagePack;
using MessagePack.Formatters;
using System;
using Models;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class UpLevelPropsCardReqMsgFormatter : IMessagePackFormatter<UpLevelPropsCardReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, UpLevelPropsCardReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // GetFormatterWithVerify throws if the options' resolver has no string formatter, and
            // by then the array header is already written.
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DefineName, options);
        }

        public UpLevelPropsCardReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
if (reader.TryReadNil())
{
    throw new InvalidOperationException("typecode is null, struct not supported");
}

var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __DefineName__ = default(string);

            // An empty array leaves DefineName null. Any extra element is skipped.
            for (int i = 0; i < length; i++)
            {
                switch (i)
    {
        case 0:
            __DefineName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
            break;
        default:
            reader.Skip();
            break;
    }
            }

            var ____result = new UpLevelPropsCardReqMsg();
            ____result.DefineName = __DefineName__;
            return ____result;
        }
    }
}
