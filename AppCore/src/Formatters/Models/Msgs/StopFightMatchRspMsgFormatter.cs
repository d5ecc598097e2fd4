/*
 * Converts StopFightMatchRspMsg to and from a one-element MessagePack array holding the int
 * ErrorCode at index 0.
 */
using System;
using Models.Msgs;
using MessagePack;
using MessagePack.Formatters;


namespace AppCore.Formatters.Models.Msgs
{
    public sealed class StopFightMatchRspMsgFormatter : IMessagePackFormatter<StopFightMatchRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, StopFightMatchRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // The value is written in the smallest MessagePack integer form that fits it.
            writer.Write(value.ErrorCode);
        }
    
        public StopFightMatchRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // Starts at 0, so an empty array decodes to ErrorCode 0.
            var __ErrorCode__ = default(int);
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    default:
                        // Elements past index 0 are skipped, so a sender adding fields does not
                        // break this reader.
                        reader.Skip();
                        break;
                }
            }
            var ____result = new global::Models.Msgs.StopFightMatchRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            return ____result;
        }
    }
}
