/*
 * Writes an AddPhotoRspMsg as a two-element MessagePack array, ErrorCode (int) followed by PhotoId
 * (long), and reads it back by array index. Both values are plain integers, so they are written
 * and read directly on the writer and reader without the resolver.
 */
using MessagePack;
using MessagePack.Formatters;
using System;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class AddPhotoRspMsgFormatter : IMessagePackFormatter<AddPhotoRspMsg>
    {

        public void Serialize(ref MessagePackWriter writer, AddPhotoRspMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver formatterResolver = options.Resolver;
            
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            writer.Write(value.PhotoId);
        }

        public AddPhotoRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            IFormatterResolver formatterResolver = options.Resolver;
            
            int num = reader.ReadArrayHeader();
            // Fields that the array does not carry stay zero: a one-element array [3] gives
            // ErrorCode 3 and PhotoId 0.
            int errorCode = 0;
            long photoId = 0;
            

            for (int i = 0; i < num; i++)
            {
                switch (i)
                {
					case 0:
						errorCode = reader.ReadInt32();
						break;
					case 1:
						// PhotoId is read as 64-bit to match the long that Serialize writes.
						photoId = reader.ReadInt64();
						break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var result = new global::Models.Msgs.AddPhotoRspMsg();
            result.ErrorCode = errorCode;
            result.PhotoId = photoId;
            return result;
        }

    }
}
