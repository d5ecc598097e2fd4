/*
 * Converts NotifyStartFightMatchMsg to and from an empty MessagePack array, as the message has no
 * fields to encode.
 */
using System;
using Models.Msgs;
using MessagePack;
using MessagePack.Formatters;


namespace AppCore.Formatters.Models.Msgs
{
    public sealed class NotifyStartFightMatchMsgFormatter : IMessagePackFormatter<NotifyStartFightMatchMsg>
    {
        public void Serialize(ref MessagePackWriter writer, NotifyStartFightMatchMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // Only the array header is written; the value's contents are not read.
            writer.WriteArrayHeader(0);
        }
    
        public NotifyStartFightMatchMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var ____result = new NotifyStartFightMatchMsg();
            // Reading the header consumes the array marker, and its count drives the skip loop
            // below.
            var length = reader.ReadArrayHeader();
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    default:
                        // No index is mapped to a field, so a three-element array, for example, is
                        // skipped three times and the fresh message is returned.
                        reader.Skip();
                        break;
                }
            }
            return ____result;
        }
    }
}
