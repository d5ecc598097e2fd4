/*
 * Converts a SetCurrentPropsCardSuitIndexReqMsg to and from a one-element MessagePack array
 * carrying the integer SuitIndex. The value passes through as is in both directions.
 */
using Models.Msgs;
using MessagePack;
using MessagePack.Formatters;
using System;
using Models;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class SetCurrentPropsCardSuitIndexReqMsgFormatter : IMessagePackFormatter<SetCurrentPropsCardSuitIndexReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, SetCurrentPropsCardSuitIndexReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.SuitIndex);
        }

        public SetCurrentPropsCardSuitIndexReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
if (reader.TryReadNil())
{
    throw new InvalidOperationException("typecode is null, struct not supported");
}

var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __SuitIndex__ = default(int);

            // An empty array leaves SuitIndex at 0, and elements after index 0 are skipped.
            for (int i = 0; i < length; i++)
            {
                switch (i)
    {
        case 0:
            // ReadInt32 throws on a non-integer element or on a value outside the 32-bit range,
            // which stops deserialization here.
            __SuitIndex__ = reader.ReadInt32();
            break;
        default:
            reader.Skip();
            break;
    }
            }

            var ____result = new SetCurrentPropsCardSuitIndexReqMsg();
            ____result.SuitIndex = __SuitIndex__;
            return ____result;
        }
    }
}
