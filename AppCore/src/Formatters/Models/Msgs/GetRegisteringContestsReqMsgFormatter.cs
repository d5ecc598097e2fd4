/*
 * Encodes a GetRegisteringContestsReqMsg as a one-element MessagePack array whose only entry is
 * the ContestType, and decodes it by position. The ContestType is not written inline: both
 * directions fetch its formatter from the options' resolver. The wire form of that value is
 * therefore whatever that formatter produces.
 */
using MessagePack;
using MessagePack.Formatters;
using System;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class GetRegisteringContestsReqMsgFormatter : IMessagePackFormatter<GetRegisteringContestsReqMsg>
    {

        public void Serialize(ref MessagePackWriter writer, GetRegisteringContestsReqMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver formatterResolver = options.Resolver;
            
            writer.WriteArrayHeader(1);
            formatterResolver.GetFormatterWithVerify<global::Models.ContestType>().Serialize(ref writer, value.Type, options);
        }

        public GetRegisteringContestsReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            IFormatterResolver formatterResolver = options.Resolver;
            
            int num = reader.ReadArrayHeader();
            // If the incoming array is empty, Type keeps default(ContestType) instead of failing.
            global::Models.ContestType type = default;
            

            for (int i = 0; i < num; i++)
            {
                switch (i)
                {
					case 0:
						type = formatterResolver.GetFormatterWithVerify<global::Models.ContestType>().Deserialize(ref reader, options);
						break;
                    // Elements after index 0 are skipped, so a sender that writes more fields can
                    // still be read.
                    default:
                        reader.Skip();
                        break;
                }
            }

            var result = new global::Models.Msgs.GetRegisteringContestsReqMsg();
            result.Type = type;
            return result;
        }

    }
}
