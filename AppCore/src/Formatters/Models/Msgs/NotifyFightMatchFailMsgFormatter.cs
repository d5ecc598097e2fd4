/*
 * Converts NotifyFightMatchFailMsg, which carries no fields, to and from an empty MessagePack
 * array, so only the message's presence is encoded.
 */
using System;
using Models.Msgs;
using MessagePack;
using MessagePack.Formatters;


namespace AppCore.Formatters.Models.Msgs
{
    public sealed class NotifyFightMatchFailMsgFormatter : IMessagePackFormatter<NotifyFightMatchFailMsg>
    {
        public void Serialize(ref MessagePackWriter writer, NotifyFightMatchFailMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // An empty array rather than nil, since Deserialize throws on nil.
            writer.WriteArrayHeader(0);
        }
    
        public NotifyFightMatchFailMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            // The result is built before reading because nothing read from the array is assigned
            // to it.
            var ____result = new NotifyFightMatchFailMsg();
            var length = reader.ReadArrayHeader();
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    default:
                        // Every element is skipped, so a sender that adds fields still decodes to
                        // an empty message.
                        reader.Skip();
                        break;
                }
            }
            return ____result;
        }
    }
}
