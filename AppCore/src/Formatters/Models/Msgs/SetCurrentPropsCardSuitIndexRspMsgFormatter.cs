/*
 * Converts a SetCurrentPropsCardSuitIndexRspMsg to and from a one-element MessagePack array
 * holding the integer ErrorCode at index 0.
 */
using Models.Msgs;
using MessagePack;
using MessagePack.Formatters;
using System;
using Models;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class SetCurrentPropsCardSuitIndexRspMsgFormatter : IMessagePackFormatter<SetCurrentPropsCardSuitIndexRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, SetCurrentPropsCardSuitIndexRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.ErrorCode);
        }

        public SetCurrentPropsCardSuitIndexRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
// A nil where the array header is expected throws InvalidOperationException instead of producing a
// null message.
if (reader.TryReadNil())
{
    throw new InvalidOperationException("typecode is null, struct not supported");
}

var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(int);

            // Trailing elements beyond ErrorCode are skipped one by one, so a longer array still
            // deserializes, while an empty one gives ErrorCode 0.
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

            var ____result = new SetCurrentPropsCardSuitIndexRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            return ____result;
        }
    }
}
