/*
 * Encodes a GetPhotosReqMsg as a one-element MessagePack array holding the integer UserId. It
 * decodes the array back by position and tolerates extra or missing elements.
 */
using MessagePack;
using MessagePack.Formatters;
using System;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class GetPhotosReqMsgFormatter : IMessagePackFormatter<GetPhotosReqMsg>
    {

        public void Serialize(ref MessagePackWriter writer, GetPhotosReqMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver formatterResolver = options.Resolver;
            
            writer.WriteArrayHeader(1);
            // UserId is written with the compact integer form the writer chooses. Index 0 reads it
            // back with ReadInt32.
            writer.Write(value.UserId);
        }

        public GetPhotosReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            IFormatterResolver formatterResolver = options.Resolver;
            
            int num = reader.ReadArrayHeader();
            int userId = 0;
            

            // Index 0 sets UserId. Further elements are consumed with Skip, so the reader ends up
            // positioned after the whole array, and an empty array leaves UserId at 0.
            for (int i = 0; i < num; i++)
            {
                switch (i)
                {
					case 0:
						userId = reader.ReadInt32();
						break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var result = new global::Models.Msgs.GetPhotosReqMsg();
            result.UserId = userId;
            return result;
        }

    }
}
