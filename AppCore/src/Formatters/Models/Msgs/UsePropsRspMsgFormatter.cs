/*
 * Converts a UsePropsRspMsg to and from a two-element MessagePack array: the integer ErrorCode
 * first, then the DefineName string encoded by the resolver's string formatter.
 */
using Models.Msgs;
using MessagePack;
using MessagePack.Formatters;
using System;
using Models;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class UsePropsRspMsgFormatter : IMessagePackFormatter<UsePropsRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, UsePropsRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DefineName, options);
        }

        public UsePropsRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
// A nil where the array should begin throws InvalidOperationException instead of giving a null
// message.
if (reader.TryReadNil())
{
    throw new InvalidOperationException("typecode is null, struct not supported");
}

var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(int);
            var __DefineName__ = default(string);

            // For example, [3, "a"] sets ErrorCode 3 and DefineName "a". The array [3] leaves
            // DefineName null, and any third element is skipped.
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

            var ____result = new UsePropsRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            ____result.DefineName = __DefineName__;
            return ____result;
        }
    }
}
