/*
 * Writes a LikePhotoRspMsg as a three-element MessagePack array of ErrorCode (int), TargetId (int)
 * and PhotoId (long). It reads the array back by index, leaving any missing field at zero.
 */
using MessagePack;
using MessagePack.Formatters;
using System;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class LikePhotoRspMsgFormatter : IMessagePackFormatter<LikePhotoRspMsg>
    {

        public void Serialize(ref MessagePackWriter writer, LikePhotoRspMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver formatterResolver = options.Resolver;
            
            // Three values follow this header. Adding a field means raising this count and adding
            // a matching case in Deserialize at the next index.
            writer.WriteArrayHeader(3);
            writer.Write(value.ErrorCode);
            writer.Write(value.TargetId);
            writer.Write(value.PhotoId);
        }

        public LikePhotoRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            IFormatterResolver formatterResolver = options.Resolver;
            
            int num = reader.ReadArrayHeader();
            int errorCode = 0;
            int targetId = 0;
            long photoId = 0;
            

            for (int i = 0; i < num; i++)
            {
                switch (i)
                {
					case 0:
						errorCode = reader.ReadInt32();
						break;
					case 1:
						targetId = reader.ReadInt32();
						break;
					case 2:
						// PhotoId is the only 64-bit read here. ErrorCode and TargetId are read as
						// Int32 to match how Serialize writes them.
						photoId = reader.ReadInt64();
						break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var result = new global::Models.Msgs.LikePhotoRspMsg();
            result.ErrorCode = errorCode;
            result.TargetId = targetId;
            result.PhotoId = photoId;
            return result;
        }

    }
}
