/*
 * Converts TakeWeeklyMissionPointAwardReqMsg to and from a one-element MessagePack array carrying
 * the int Index at position 0.
 */
using System;
using Models.Msgs;
using MessagePack;
using MessagePack.Formatters;


namespace AppCore.Formatters.Models.Msgs
{
    public sealed class TakeWeeklyMissionPointAwardReqMsgFormatter : IMessagePackFormatter<TakeWeeklyMissionPointAwardReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, TakeWeeklyMissionPointAwardReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // Index is encoded in the most compact integer form; a value of 2, for example, fits
            // in one byte.
            writer.Write(value.Index);
        }
    
        public TakeWeeklyMissionPointAwardReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // Remains 0 when the incoming array is empty.
            var __Index__ = default(int);
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __Index__ = reader.ReadInt32();
                        break;
                    default:
                        // Positions beyond 0 are skipped, so the reader ends just past the array.
                        reader.Skip();
                        break;
                }
            }
            var ____result = new global::Models.Msgs.TakeWeeklyMissionPointAwardReqMsg();
            ____result.Index = __Index__;
            return ____result;
        }
    }
}
