/*
 * Converts a DrawPropsCardRspMsg to and from a two-element MessagePack array: the integer
 * ErrorCode at index 0 and the DefineNames string list at index 1. The list is encoded by the
 * resolver's formatter for List<string>, and both methods rely on this positional order.
 */
using Models.Msgs;
using MessagePack;
using MessagePack.Formatters;
using System;
using Models;
using System.Collections.Generic;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class DrawPropsCardRspMsgFormatter : IMessagePackFormatter<DrawPropsCardRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, DrawPropsCardRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            formatterResolver.GetFormatterWithVerify<List<string>>().Serialize(ref writer, value.DefineNames, options);
        }

        public DrawPropsCardRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
// A nil where the array should start throws InvalidOperationException rather than yielding a null
// message.
if (reader.TryReadNil())
{
    throw new InvalidOperationException("typecode is null, struct not supported");
}

var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(int);
            var __DefineNames__ = default(List<string>);

            // An array of length 1 sets only ErrorCode and leaves DefineNames null. ReadInt32
            // throws if the stored integer does not fit in 32 bits.
            for (int i = 0; i < length; i++)
            {
                switch (i)
    {
        case 0:
            __ErrorCode__ = reader.ReadInt32();
            break;
        case 1:
            __DefineNames__ = formatterResolver.GetFormatterWithVerify<List<string>>().Deserialize(ref reader, options);
            break;
        default:
            reader.Skip();
            break;
    }
            }

            var ____result = new DrawPropsCardRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            ____result.DefineNames = __DefineNames__;
            return ____result;
        }
    }
}
