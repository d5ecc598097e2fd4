/*
 * Handles StartRoomFightReqMsg, which carries no fields: it is written as an empty MessagePack
 * array and read back as a new empty message.
 */
using System;
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class StartRoomFightReqMsgFormatter : IMessagePackFormatter<StartRoomFightReqMsg>
    {
        public void Serialize(
            ref MessagePackWriter writer,
            StartRoomFightReqMsg value,
            MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;

            // Writes an array header of zero so the message still takes up one MessagePack value.
            writer.WriteArrayHeader(0);
            
        }

        public StartRoomFightReqMsg Deserialize(
            ref MessagePackReader reader,
            MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;

            var length = reader.ReadArrayHeader();
            // Each element of a non-empty incoming array is skipped, so [1, 2] still decodes to an
            // empty message.
            for (int i = 0; i < length; i++)
            {
                reader.Skip();
            }
            
            var ____result = new global::Models.Msgs.StartRoomFightReqMsg();

            return ____result;
        }
    }
}
