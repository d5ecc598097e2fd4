/*
 * Converts an UnwearPropsCardReqMsg to and from a two-element MessagePack array: the DefineName
 * string first, then the integer SuitIndex. No ErrorCode comes before the data, so index 0 here is
 * a string read through the resolver's string formatter.
 */
using Models.Msgs;
using MessagePack;
using MessagePack.Formatters;
using System;
using Models;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class UnwearPropsCardReqMsgFormatter : IMessagePackFormatter<UnwearPropsCardReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, UnwearPropsCardReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DefineName, options);
            writer.Write(value.SuitIndex);
        }

        public UnwearPropsCardReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
if (reader.TryReadNil())
{
    throw new InvalidOperationException("typecode is null, struct not supported");
}

var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __DefineName__ = default(string);
            var __SuitIndex__ = default(int);

            // For example, ["x", 1] sets DefineName "x" and SuitIndex 1. A one-element array
            // leaves SuitIndex 0, which cannot be told apart from an explicit 0.
            for (int i = 0; i < length; i++)
            {
                switch (i)
    {
        case 0:
            __DefineName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
            break;
        case 1:
            __SuitIndex__ = reader.ReadInt32();
            break;
        default:
            reader.Skip();
            break;
    }
            }

            var ____result = new UnwearPropsCardReqMsg();
            ____result.DefineName = __DefineName__;
            ____result.SuitIndex = __SuitIndex__;
            return ____result;
        }
    }
}
