/*
 * Converts TakeDailyMissionPointAwardRspMsg to and from a two-element MessagePack array: ErrorCode
 * at index 0 and Index at index 1, both ints. Deserialize matches elements by position, so
 * swapping the two writes in Serialize would swap the decoded values.
 */
using System;
using Models.Msgs;
using MessagePack;
using MessagePack.Formatters;


namespace AppCore.Formatters.Models.Msgs
{
    public sealed class TakeDailyMissionPointAwardRspMsgFormatter : IMessagePackFormatter<TakeDailyMissionPointAwardRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, TakeDailyMissionPointAwardRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            // Index follows ErrorCode; for ErrorCode 0 and Index 3 the array is [0, 3].
            writer.Write(value.Index);
        }
    
        public TakeDailyMissionPointAwardRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(int);
            // Both temporaries start at 0, so a one-element array yields Index 0.
            var __Index__ = default(int);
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
                        // Elements from index 2 on are skipped.
                        reader.Skip();
                        break;
                }
            }
            var ____result = new global::Models.Msgs.TakeDailyMissionPointAwardRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            ____result.Index = __Index__;
            return ____result;
        }
    }
}
