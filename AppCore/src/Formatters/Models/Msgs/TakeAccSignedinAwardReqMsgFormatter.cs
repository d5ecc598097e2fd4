/*
 * Converts a TakeAccSignedinAwardReqMsg to and from a one-element MessagePack array carrying the
 * integer Index.
 */
using Models.Msgs;
using MessagePack;
using MessagePack.Formatters;
using System;
using Models;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class TakeAccSignedinAwardReqMsgFormatter : IMessagePackFormatter<TakeAccSignedinAwardReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, TakeAccSignedinAwardReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // The header count must equal the number of values written after it, or a reader would
            // consume the wrong number of elements.
            writer.WriteArrayHeader(1);
            writer.Write(value.Index);
        }

        public TakeAccSignedinAwardReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
if (reader.TryReadNil())
{
    throw new InvalidOperationException("typecode is null, struct not supported");
}

var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __Index__ = default(int);

            // A zero-length array leaves Index at 0. Any element after index 0 is skipped.
            for (int i = 0; i < length; i++)
            {
                switch (i)
    {
        case 0:
            __Index__ = reader.ReadInt32();
            break;
        default:
            reader.Skip();
            break;
    }
            }

            var ____result = new TakeAccSignedinAwardReqMsg();
            ____result.Index = __Index__;
            return ____result;
        }
    }
}
