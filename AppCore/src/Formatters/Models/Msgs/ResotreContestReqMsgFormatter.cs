/*
 * Encodes a ResotreContestReqMsg, which has no fields, as an empty MessagePack array. Any incoming
 * array is turned back into a new empty message.
 */
using MessagePack;
using MessagePack.Formatters;
using System;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class ResotreContestReqMsgFormatter : IMessagePackFormatter<ResotreContestReqMsg>
    {

        public void Serialize(ref MessagePackWriter writer, ResotreContestReqMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver formatterResolver = options.Resolver;
            
            // Zero elements are written, but Deserialize still expects an array header, so writing
            // nothing would not decode.
            writer.WriteArrayHeader(0);
        }

        public ResotreContestReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            IFormatterResolver formatterResolver = options.Resolver;
            
            int num = reader.ReadArrayHeader();
            

            // With no known fields, every element is skipped; for example, a two-element array is
            // consumed fully and ignored.
            for (int i = 0; i < num; i++)
            {
                switch (i)
                {
                    default:
                        reader.Skip();
                        break;
                }
            }

            var result = new global::Models.Msgs.ResotreContestReqMsg();
            return result;
        }

    }
}
