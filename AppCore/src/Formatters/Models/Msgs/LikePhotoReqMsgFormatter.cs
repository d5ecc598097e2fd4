/*
 * Serializes a LikePhotoReqMsg as a two-element MessagePack array, TargetId as an int and PhotoId
 * as a long, and reads it back by array position.
 */
using MessagePack;
using MessagePack.Formatters;
using System;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class LikePhotoReqMsgFormatter : IMessagePackFormatter<LikePhotoReqMsg>
    {

        public void Serialize(ref MessagePackWriter writer, LikePhotoReqMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver formatterResolver = options.Resolver;
            
            writer.WriteArrayHeader(2);
            // The write order TargetId, PhotoId is the wire contract and must match cases 0 and 1
            // in Deserialize.
            writer.Write(value.TargetId);
            writer.Write(value.PhotoId);
        }

        public LikePhotoReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            IFormatterResolver formatterResolver = options.Resolver;
            
            int num = reader.ReadArrayHeader();
            int targetId = 0;
            long photoId = 0;
            

            // For a three-element array [5, 9, x], the loop sets TargetId to 5 and PhotoId to 9
            // and skips x. For an empty array, both stay 0.
            for (int i = 0; i < num; i++)
            {
                switch (i)
                {
					case 0:
						targetId = reader.ReadInt32();
						break;
					case 1:
						photoId = reader.ReadInt64();
						break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var result = new global::Models.Msgs.LikePhotoReqMsg();
            result.TargetId = targetId;
            result.PhotoId = photoId;
            return result;
        }

    }
}
