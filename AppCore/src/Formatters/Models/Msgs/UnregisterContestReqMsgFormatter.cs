/*
 * Encodes an UnregisterContestReqMsg, which carries no fields, as an empty MessagePack array and
 * decodes any array into a new empty message.
 */
using MessagePack;
using MessagePack.Formatters;
using System;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class UnregisterContestReqMsgFormatter : IMessagePackFormatter<UnregisterContestReqMsg>
    {

        public void Serialize(ref MessagePackWriter writer, UnregisterContestReqMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver formatterResolver = options.Resolver;
            
            // An empty array is written instead of nil because Deserialize throws on nil.
            writer.WriteArrayHeader(0);
        }

        public UnregisterContestReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            IFormatterResolver formatterResolver = options.Resolver;
            
            int num = reader.ReadArrayHeader();
            

            // No index maps to a field, so each element of the incoming array is skipped to leave
            // the reader positioned after it.
            for (int i = 0; i < num; i++)
            {
                switch (i)
                {
                    default:
                        reader.Skip();
                        break;
                }
            }

            var result = new global::Models.Msgs.UnregisterContestReqMsg();
            return result;
        }

    }
}
