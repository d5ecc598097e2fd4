/*
 * Converts a TakeSignedinAwardRspMsg to and from a two-element MessagePack array of integers,
 * ErrorCode followed by Day.
 */
using Models.Msgs;
using MessagePack;
using MessagePack.Formatters;
using System;
using Models;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class TakeSignedinAwardRspMsgFormatter : IMessagePackFormatter<TakeSignedinAwardRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, TakeSignedinAwardRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            // ErrorCode goes first and Day second. Deserialize reads them back by these same
            // positions, so the two methods must change together.
            writer.Write(value.ErrorCode);
            writer.Write(value.Day);
        }

        public TakeSignedinAwardRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
if (reader.TryReadNil())
{
    throw new InvalidOperationException("typecode is null, struct not supported");
}

var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(int);
            var __Day__ = default(int);

            // For example, [0, 2] yields ErrorCode 0 and Day 2, and [4] yields Day 0. A Day
            // outside the 32-bit range makes ReadInt32 throw.
            for (int i = 0; i < length; i++)
            {
                switch (i)
    {
        case 0:
            __ErrorCode__ = reader.ReadInt32();
            break;
        case 1:
            __Day__ = reader.ReadInt32();
            break;
        default:
            reader.Skip();
            break;
    }
            }

            var ____result = new TakeSignedinAwardRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            ____result.Day = __Day__;
            return ____result;
        }
    }
}
