/*
 * Converts TakeDailyMissionPointAwardReqMsg to and from a one-element MessagePack array whose
 * single element is the int Index.
 */
using System;
using Models.Msgs;
using MessagePack;
using MessagePack.Formatters;


namespace AppCore.Formatters.Models.Msgs
{
    public sealed class TakeDailyMissionPointAwardReqMsgFormatter : IMessagePackFormatter<TakeDailyMissionPointAwardReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, TakeDailyMissionPointAwardReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // Index is the only element; no range is checked here, so any int, including
            // negatives, round-trips unchanged.
            writer.Write(value.Index);
        }
    
        public TakeDailyMissionPointAwardReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) {
                // A nil token throws rather than producing a null request.
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // Remains 0 when the array is empty.
            var __Index__ = default(int);
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __Index__ = reader.ReadInt32();
                        break;
                    default:
                        // Extra elements beyond index 0 are skipped.
                        reader.Skip();
                        break;
                }
            }
            var ____result = new global::Models.Msgs.TakeDailyMissionPointAwardReqMsg();
            ____result.Index = __Index__;
            return ____result;
        }
    }
}
