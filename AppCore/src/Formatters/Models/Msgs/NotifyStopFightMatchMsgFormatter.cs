/*
 * Converts NotifyStopFightMatchMsg to and from a zero-length MessagePack array; the message
 * carries no fields.
 */
using System;
using Models.Msgs;
using MessagePack;
using MessagePack.Formatters;


namespace AppCore.Formatters.Models.Msgs
{
    public sealed class NotifyStopFightMatchMsgFormatter : IMessagePackFormatter<NotifyStopFightMatchMsg>
    {
        public void Serialize(ref MessagePackWriter writer, NotifyStopFightMatchMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(0);
        }
    
        public NotifyStopFightMatchMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Nil is rejected with an exception instead of decoding to null.
            if (reader.TryReadNil()) {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var ____result = new NotifyStopFightMatchMsg();
            var length = reader.ReadArrayHeader();
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    default:
                        reader.Skip();
                        // Elements present in the array are skipped one by one, so the reader ends
                        // after the array even if a sender wrote extra data.
                        break;
                }
            }
            return ____result;
        }
    }
}
