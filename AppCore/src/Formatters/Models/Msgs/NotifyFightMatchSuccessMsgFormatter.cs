/*
 * Converts NotifyFightMatchSuccessMsg to and from a zero-length MessagePack array, since the
 * message has no serialized fields.
 */
using System;
using Models.Msgs;
using MessagePack;
using MessagePack.Formatters;


namespace AppCore.Formatters.Models.Msgs
{
    public sealed class NotifyFightMatchSuccessMsgFormatter : IMessagePackFormatter<NotifyFightMatchSuccessMsg>
    {
        public void Serialize(ref MessagePackWriter writer, NotifyFightMatchSuccessMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // Writing a header of 0 keeps the value distinct from nil, which Deserialize rejects.
            writer.WriteArrayHeader(0);
        }
    
        public NotifyFightMatchSuccessMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var ____result = new NotifyFightMatchSuccessMsg();
            // The header is still read so the reader advances past the array.
            var length = reader.ReadArrayHeader();
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    default:
                        // Each element found is consumed and discarded, leaving the reader
                        // positioned after the whole array.
                        reader.Skip();
                        break;
                }
            }
            return ____result;
        }
    }
}
