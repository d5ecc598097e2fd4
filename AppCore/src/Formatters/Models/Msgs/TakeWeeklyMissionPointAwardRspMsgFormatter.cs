/*
 * Converts TakeWeeklyMissionPointAwardRspMsg to and from a two-element MessagePack array of ints:
 * ErrorCode at index 0 and Index at index 1. Deserialize maps positions to fields, leaving
 * defaults for shorter arrays and skipping extras in longer ones.
 */
using System;
using Models.Msgs;
using MessagePack;
using MessagePack.Formatters;


namespace AppCore.Formatters.Models.Msgs
{
    public sealed class TakeWeeklyMissionPointAwardRspMsgFormatter : IMessagePackFormatter<TakeWeeklyMissionPointAwardRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, TakeWeeklyMissionPointAwardRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            // ErrorCode then Index; for ErrorCode 0 and Index 1 this writes [0, 1].
            writer.Write(value.ErrorCode);
            writer.Write(value.Index);
        }
    
        public TakeWeeklyMissionPointAwardRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(int);
            var __Index__ = default(int);
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        // Read as a 32-bit int, matching the int written by Serialize.
                        __Index__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        // Positions 2 and above are skipped.
                        break;
                }
            }
            var ____result = new global::Models.Msgs.TakeWeeklyMissionPointAwardRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            ____result.Index = __Index__;
            return ____result;
        }
    }
}
