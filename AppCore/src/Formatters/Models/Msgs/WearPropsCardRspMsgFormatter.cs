/*
 * Converts a WearPropsCardRspMsg to and from a one-element MessagePack array holding only the
 * integer ErrorCode.
 */
using Models.Msgs;
using MessagePack;
using MessagePack.Formatters;
using System;
using Models;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class WearPropsCardRspMsgFormatter : IMessagePackFormatter<WearPropsCardRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, WearPropsCardRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.ErrorCode);
        }

        public WearPropsCardRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
// A nil in place of the array throws InvalidOperationException.
if (reader.TryReadNil())
{
    throw new InvalidOperationException("typecode is null, struct not supported");
}

var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(int);

            // A zero-length array gives ErrorCode 0. Extra elements are skipped so the reader ends
            // after the array.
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

            var ____result = new WearPropsCardRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            return ____result;
        }
    }
}
