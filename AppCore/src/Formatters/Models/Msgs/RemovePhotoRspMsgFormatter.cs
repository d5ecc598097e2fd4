/*
 * Writes a RemovePhotoRspMsg as a two-element MessagePack array, the int ErrorCode followed by the
 * long PhotoId. It reads the array back by index without using the resolver.
 */
using MessagePack;
using MessagePack.Formatters;
using System;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class RemovePhotoRspMsgFormatter : IMessagePackFormatter<RemovePhotoRspMsg>
    {

        public void Serialize(ref MessagePackWriter writer, RemovePhotoRspMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver formatterResolver = options.Resolver;
            
            // Two values follow. The order ErrorCode then PhotoId must match cases 0 and 1 below.
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            writer.Write(value.PhotoId);
        }

        public RemovePhotoRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil value throws instead of producing a null response.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            IFormatterResolver formatterResolver = options.Resolver;
            
            int num = reader.ReadArrayHeader();
            int errorCode = 0;
            // Both fields start at 0, so [4] decodes to ErrorCode 4 and PhotoId 0, and an empty
            // array decodes to two zeros.
            long photoId = 0;
            

            for (int i = 0; i < num; i++)
            {
                switch (i)
                {
					case 0:
						errorCode = reader.ReadInt32();
						break;
					case 1:
						photoId = reader.ReadInt64();
						break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var result = new global::Models.Msgs.RemovePhotoRspMsg();
            result.ErrorCode = errorCode;
            result.PhotoId = photoId;
            return result;
        }

    }
}
