/*
 * Encodes an OpenBoxReqMsg as a one-element MessagePack array containing the long BoxId and
 * decodes it back by position.
 */
using MessagePack;
using MessagePack.Formatters;
using System;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class OpenBoxReqMsgFormatter : IMessagePackFormatter<OpenBoxReqMsg>
    {

        public void Serialize(ref MessagePackWriter writer, OpenBoxReqMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver formatterResolver = options.Resolver;
            
            writer.WriteArrayHeader(1);
            // BoxId is a long. The writer picks the smallest MessagePack integer form that holds
            // it, and ReadInt64 on the other side accepts any of those forms.
            writer.Write(value.BoxId);
        }

        public OpenBoxReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            IFormatterResolver formatterResolver = options.Resolver;
            
            int num = reader.ReadArrayHeader();
            long boxId = 0;
            

            // Only index 0 is read: an empty array yields BoxId 0, and extra elements are skipped.
            for (int i = 0; i < num; i++)
            {
                switch (i)
                {
					case 0:
						boxId = reader.ReadInt64();
						break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var result = new global::Models.Msgs.OpenBoxReqMsg();
            result.BoxId = boxId;
            return result;
        }

    }
}
