/*
 * Converts NotifyMissionsResetMsg to and from an empty MessagePack array; the message holds no
 * data on the wire.
 */
using System;
using Models.Msgs;
using MessagePack;
using MessagePack.Formatters;


namespace AppCore.Formatters.Models.Msgs
{
    public sealed class NotifyMissionsResetMsgFormatter : IMessagePackFormatter<NotifyMissionsResetMsg>
    {
        public void Serialize(ref MessagePackWriter writer, NotifyMissionsResetMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(0);
        }
    
        public NotifyMissionsResetMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) {
                // A nil token ends in an exception, so callers never receive a null message from
                // this formatter.
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var ____result = new NotifyMissionsResetMsg();
            var length = reader.ReadArrayHeader();
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    default:
                        // Skipping each element keeps the stream aligned even when the array is
                        // longer than the zero elements written by Serialize.
                        reader.Skip();
                        break;
                }
            }
            return ____result;
        }
    }
}
