/*
 * Converts an AddPhotoReqMsg to and from a two-element MessagePack array in which position, not
 * name, identifies each field: index 0 is ImageName and index 1 is ImageState. Serialize and
 * Deserialize must keep this order in step. Both directions hand the string and the ImageState
 * value to formatters looked up in the options' resolver.
 */
using MessagePack;
using MessagePack.Formatters;
using System;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class AddPhotoReqMsgFormatter : IMessagePackFormatter<AddPhotoReqMsg>
    {

        public void Serialize(ref MessagePackWriter writer, AddPhotoReqMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver formatterResolver = options.Resolver;
            
            // The header count must equal the number of values written after it, which is two
            // here.
            writer.WriteArrayHeader(2);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.ImageName, options);
            formatterResolver.GetFormatterWithVerify<global::Models.ImageState>().Serialize(ref writer, value.ImageState, options);
        }

        public AddPhotoReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil payload cannot become a message, so it is rejected with an exception instead
            // of being returned as null.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            IFormatterResolver formatterResolver = options.Resolver;
            
            int num = reader.ReadArrayHeader();
            string imageName = default;
            global::Models.ImageState imageState = default;
            

            // Elements past index 1 are skipped, so a longer array is accepted. A shorter array
            // leaves the missing fields at their defaults; for example, a one-element array gives
            // ImageState its default value.
            for (int i = 0; i < num; i++)
            {
                switch (i)
                {
					case 0:
						imageName = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
						break;
					case 1:
						imageState = formatterResolver.GetFormatterWithVerify<global::Models.ImageState>().Deserialize(ref reader, options);
						break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var result = new global::Models.Msgs.AddPhotoReqMsg();
            result.ImageName = imageName;
            result.ImageState = imageState;
            return result;
        }

    }
}
