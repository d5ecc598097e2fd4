/*
 * Converts GetPlayerInfoReqMsg to and from a one-element MessagePack array carrying the int UserId
 * at index 0.
 */
using System;
using Models.Msgs;
using MessagePack;
using MessagePack.Formatters;


namespace AppCore.Formatters.Models.Msgs
{
    public sealed class GetPlayerInfoReqMsgFormatter : IMessagePackFormatter<GetPlayerInfoReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, GetPlayerInfoReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // Written as a MessagePack integer in its smallest fitting form, so a UserId of 5
            // takes a single byte.
            writer.Write(value.UserId);
        }
    
        public GetPlayerInfoReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil where the array is expected throws instead of yielding a null message.
            if (reader.TryReadNil()) {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __UserId__ = default(int);
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __UserId__ = reader.ReadInt32();
                        break;
                    default:
                        // Unknown trailing elements are skipped; an empty array yields UserId 0.
                        reader.Skip();
                        break;
                }
            }
            var ____result = new global::Models.Msgs.GetPlayerInfoReqMsg();
            ____result.UserId = __UserId__;
            return ____result;
        }
    }
}
