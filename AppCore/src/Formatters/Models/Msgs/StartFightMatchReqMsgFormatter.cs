/*
 * Converts StartFightMatchReqMsg to and from an empty MessagePack array; the request has no fields
 * on the wire.
 */
using System;
using Models.Msgs;
using MessagePack;
using MessagePack.Formatters;


namespace AppCore.Formatters.Models.Msgs
{
    public sealed class StartFightMatchReqMsgFormatter : IMessagePackFormatter<StartFightMatchReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, StartFightMatchReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // Only the zero-count header is written, so the encoded message is a single byte.
            writer.WriteArrayHeader(0);
        }
    
        public StartFightMatchReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var ____result = new StartFightMatchReqMsg();
            var length = reader.ReadArrayHeader();
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    default:
                        // Every element is skipped, so arrays of any length decode to the same
                        // fresh message.
                        reader.Skip();
                        break;
                }
            }
            return ____result;
        }
    }
}
