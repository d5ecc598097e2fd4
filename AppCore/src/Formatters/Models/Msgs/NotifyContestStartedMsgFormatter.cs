/*
 * Encodes a NotifyContestStartedMsg, which carries no fields, as an empty MessagePack array and
 * decodes it back to a fresh instance.
 */
using MessagePack;
using MessagePack.Formatters;
using System;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class NotifyContestStartedMsgFormatter : IMessagePackFormatter<NotifyContestStartedMsg>
    {

        public void Serialize(ref MessagePackWriter writer, NotifyContestStartedMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver formatterResolver = options.Resolver;
            
            // An empty array is still written instead of nothing, so the reader always finds an
            // array header to consume.
            writer.WriteArrayHeader(0);
        }

        public NotifyContestStartedMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            IFormatterResolver formatterResolver = options.Resolver;
            
            int num = reader.ReadArrayHeader();
            

            // Every element of an incoming array is skipped because there is no field to assign.
            // This keeps the reader aligned when a sender includes fields.
            for (int i = 0; i < num; i++)
            {
                switch (i)
                {
                    default:
                        reader.Skip();
                        break;
                }
            }

            var result = new global::Models.Msgs.NotifyContestStartedMsg();
            return result;
        }

    }
}
