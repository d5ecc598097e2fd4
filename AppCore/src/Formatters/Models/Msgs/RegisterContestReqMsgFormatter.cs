/*
 * Encodes a RegisterContestReqMsg as a one-element MessagePack array whose entry is the DefineName
 * string. It decodes the array back by position and tolerates extra or missing elements.
 */
using MessagePack;
using MessagePack.Formatters;
using System;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class RegisterContestReqMsgFormatter : IMessagePackFormatter<RegisterContestReqMsg>
    {

        public void Serialize(ref MessagePackWriter writer, RegisterContestReqMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver formatterResolver = options.Resolver;
            
            writer.WriteArrayHeader(1);
            // The string goes through the resolver's string formatter instead of writer.Write,
            // which is the same path Deserialize uses at index 0.
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.DefineName, options);
        }

        public RegisterContestReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            IFormatterResolver formatterResolver = options.Resolver;
            
            int num = reader.ReadArrayHeader();
            // DefineName stays null when the array is empty, so the resulting message can carry a
            // null name.
            string defineName = default;
            

            for (int i = 0; i < num; i++)
            {
                switch (i)
                {
					case 0:
						defineName = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
						break;
                    // Any element after index 0 is skipped.
                    default:
                        reader.Skip();
                        break;
                }
            }

            var result = new global::Models.Msgs.RegisterContestReqMsg();
            result.DefineName = defineName;
            return result;
        }

    }
}
