/*
 * Converts a WearPropsCardReqMsg to and from a three-element MessagePack array: the DefineName
 * string, then SuitIndex, then SlotIndex. The string goes through the resolver's string formatter,
 * and the two indexes are written as plain integers.
 */
using Models.Msgs;
using MessagePack;
using MessagePack.Formatters;
using System;
using Models;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class WearPropsCardReqMsgFormatter : IMessagePackFormatter<WearPropsCardReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, WearPropsCardReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(3);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DefineName, options);
            // SuitIndex and SlotIndex are both int. Swapping these two writes without also
            // swapping cases 1 and 2 in Deserialize would exchange the values without raising any
            // error.
            writer.Write(value.SuitIndex);
            writer.Write(value.SlotIndex);
        }

        public WearPropsCardReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
if (reader.TryReadNil())
{
    throw new InvalidOperationException("typecode is null, struct not supported");
}

var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __DefineName__ = default(string);
            var __SuitIndex__ = default(int);
            var __SlotIndex__ = default(int);

            // For example, ["x", 1, 4] gives SuitIndex 1 and SlotIndex 4. A two-element array
            // leaves SlotIndex 0, and elements after index 2 are skipped.
            for (int i = 0; i < length; i++)
            {
                switch (i)
    {
        case 0:
            __DefineName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
            break;
        case 1:
            __SuitIndex__ = reader.ReadInt32();
            break;
        case 2:
            __SlotIndex__ = reader.ReadInt32();
            break;
        default:
            reader.Skip();
            break;
    }
            }

            var ____result = new WearPropsCardReqMsg();
            ____result.DefineName = __DefineName__;
            ____result.SuitIndex = __SuitIndex__;
            ____result.SlotIndex = __SlotIndex__;
            return ____result;
        }
    }
}
