/*
 * Converts a GetPhotosRspMsg to and from a two-element MessagePack array: an int ErrorCode at
 * index 0 and a Dictionary<long, Photo> at index 1. The error code is written directly on the
 * writer. The dictionary is handed to whatever formatter the options' resolver returns for that
 * exact dictionary type.
 */
using MessagePack;
using MessagePack.Formatters;
using System;
using System.Collections.Generic;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class GetPhotosRspMsgFormatter : IMessagePackFormatter<GetPhotosRspMsg>
    {

        public void Serialize(ref MessagePackWriter writer, GetPhotosRspMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver formatterResolver = options.Resolver;
            
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            // GetFormatterWithVerify throws if the resolver has no formatter for this dictionary
            // type, so the resolver has to supply one for both directions.
            formatterResolver.GetFormatterWithVerify<System.Collections.Generic.Dictionary<System.Int64,global::Models.Photo>>().Serialize(ref writer, value.Photos, options);
        }

        public GetPhotosRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            IFormatterResolver formatterResolver = options.Resolver;
            
            int num = reader.ReadArrayHeader();
            int errorCode = 0;
            // Photos stays null if the array has fewer than two elements, so callers of
            // Deserialize have to handle a null dictionary.
            Dictionary<long,global::Models.Photo> photos = default;
            

            for (int i = 0; i < num; i++)
            {
                switch (i)
                {
					case 0:
						errorCode = reader.ReadInt32();
						break;
					case 1:
						photos = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.Dictionary<System.Int64,global::Models.Photo>>().Deserialize(ref reader, options);
						break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var result = new global::Models.Msgs.GetPhotosRspMsg();
            result.ErrorCode = errorCode;
            result.Photos = photos;
            return result;
        }

    }
}
