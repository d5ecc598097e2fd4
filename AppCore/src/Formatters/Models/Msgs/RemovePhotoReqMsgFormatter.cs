/*
 * Encodes a RemovePhotoReqMsg as a one-element MessagePack array holding the long PhotoId and
 * decodes it back by position.
 */
using MessagePack;
using MessagePack.Formatters;
using System;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class RemovePhotoReqMsgFormatter : IMessagePackFormatter<RemovePhotoReqMsg>
    {

        public void Serialize(ref MessagePackWriter writer, RemovePhotoReqMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver formatterResolver = options.Resolver;
            
            writer.WriteArrayHeader(1);
            // The PhotoId written here is read at index 0 with ReadInt64, so its 64-bit range
            // survives the round trip.
            writer.Write(value.PhotoId);
        }

        public RemovePhotoReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            IFormatterResolver formatterResolver = options.Resolver;
            
            int num = reader.ReadArrayHeader();
            long photoId = 0;
            

            // An empty array leaves PhotoId at 0. Elements after index 0 are skipped, so the
            // reader still ends up after the whole array.
            for (int i = 0; i < num; i++)
            {
                switch (i)
                {
					case 0:
						photoId = reader.ReadInt64();
						break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var result = new global::Models.Msgs.RemovePhotoReqMsg();
            result.PhotoId = photoId;
            return result;
        }

    }
}
