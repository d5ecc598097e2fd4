/*
 * Converts StopFightMatchReqMsg to and from an empty MessagePack array, since the request carries
 * no fields.
 */
using System;
using Models.Msgs;
using MessagePack;
using MessagePack.Formatters;


namespace AppCore.Formatters.Models.Msgs
{
    public sealed class StopFightMatchReqMsgFormatter : IMessagePackFormatter<StopFightMatchReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, StopFightMatchReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(0);
        }
    
        public StopFightMatchReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Throws on nil, so a missing request never turns into a null value.
            if (reader.TryReadNil()) {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            // The message is created up front, as no element from the array is stored in it.
            var ____result = new StopFightMatchReqMsg();
            var length = reader.ReadArrayHeader();
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    default:
                        // All elements are skipped, leaving the reader just past the array for the
                        // next value.
                        reader.Skip();
                        break;
                }
            }
            return ____result;
        }
    }
}
