/*
 * Converts a UsePropsReqMsg to and from a two-element MessagePack array of a 64-bit Id and a
 * 32-bit Count.
 */
using Models.Msgs;
using MessagePack;
using MessagePack.Formatters;
using System;
using Models;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class UsePropsReqMsgFormatter : IMessagePackFormatter<UsePropsReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, UsePropsReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            // Id is a long and is read back with ReadInt64, so values beyond the int range survive
            // the round trip. Count goes through Write(int) and ReadInt32.
            writer.Write(value.Id);
            writer.Write(value.Count);
        }

        public UsePropsReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
if (reader.TryReadNil())
{
    throw new InvalidOperationException("typecode is null, struct not supported");
}

var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __Id__ = default(long);
            var __Count__ = default(int);

            // For example, [5000000000, 2] gives Id 5000000000 and Count 2. A one-element array
            // leaves Count 0.
            for (int i = 0; i < length; i++)
            {
                switch (i)
    {
        case 0:
            __Id__ = reader.ReadInt64();
            break;
        case 1:
            __Count__ = reader.ReadInt32();
            break;
        default:
            reader.Skip();
            break;
    }
            }

            var ____result = new UsePropsReqMsg();
            ____result.Id = __Id__;
            ____result.Count = __Count__;
            return ____result;
        }
    }
}
