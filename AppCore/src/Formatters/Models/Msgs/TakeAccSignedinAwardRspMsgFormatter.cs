/*
 * Converts a TakeAccSignedinAwardRspMsg to and from a two-element MessagePack array of two
 * integers, ErrorCode then Index. Both are plain integers, so changing their order in one method
 * but not the other would not fail. It would silently swap the values instead.
 */
using Models.Msgs;
using MessagePack;
using MessagePack.Formatters;
using System;
using Models;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class TakeAccSignedinAwardRspMsgFormatter : IMessagePackFormatter<TakeAccSignedinAwardRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, TakeAccSignedinAwardRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            writer.Write(value.Index);
        }

        public TakeAccSignedinAwardRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
if (reader.TryReadNil())
{
    throw new InvalidOperationException("typecode is null, struct not supported");
}

var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(int);
            var __Index__ = default(int);

            // For example, [0, 3] gives ErrorCode 0 and Index 3, and [5] gives ErrorCode 5 and
            // Index 0.
            for (int i = 0; i < length; i++)
            {
                switch (i)
    {
        case 0:
            __ErrorCode__ = reader.ReadInt32();
            break;
        case 1:
            __Index__ = reader.ReadInt32();
            break;
        default:
            reader.Skip();
            break;
    }
            }

            var ____result = new TakeAccSignedinAwardRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            ____result.Index = __Index__;
            return ____result;
        }
    }
}
