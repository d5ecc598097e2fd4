/*
 * Converts an UnwearPropsCardRspMsg to and from a one-element MessagePack array holding only
 * ErrorCode.
 */
using Models.Msgs;
using MessagePack;
using MessagePack.Formatters;
using System;
using Models;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class UnwearPropsCardRspMsgFormatter : IMessagePackFormatter<UnwearPropsCardRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, UnwearPropsCardRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.ErrorCode);
        }

        public UnwearPropsCardRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
// A nil in place of the array throws InvalidOperationException rather than returning null.
if (reader.TryReadNil())
{
    throw new InvalidOperationException("typecode is null, struct not supported");
}

var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(int);

            // A zero-length array gives ErrorCode 0, and elements after index 0 are skipped.
            for (int i = 0; i < length; i++)
            {
                switch (i)
    {
        case 0:
            __ErrorCode__ = reader.ReadInt32();
            break;
        default:
            reader.Skip();
            break;
    }
            }

            var ____result = new UnwearPropsCardRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            return ____result;
        }
    }
}
