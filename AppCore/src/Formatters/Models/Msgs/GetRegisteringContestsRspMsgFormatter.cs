/*
 * Reads and writes a GetRegisteringContestsRspMsg as a two-element MessagePack array. The int
 * ErrorCode comes first, then the List<Contest> serialized through the resolver's formatter for
 * that list type. Deserialize walks the array by index, fills locals, and builds the message only
 * after the whole array has been consumed.
 */
using MessagePack;
using MessagePack.Formatters;
using System;
using System.Collections.Generic;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class GetRegisteringContestsRspMsgFormatter : IMessagePackFormatter<GetRegisteringContestsRspMsg>
    {

        public void Serialize(ref MessagePackWriter writer, GetRegisteringContestsRspMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver formatterResolver = options.Resolver;
            
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            // Contests is passed as-is to the List<Contest> formatter obtained from
            // options.Resolver. GetFormatterWithVerify throws if no such formatter is available.
            formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.Contest>>().Serialize(ref writer, value.Contests, options);
        }

        public GetRegisteringContestsRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            IFormatterResolver formatterResolver = options.Resolver;
            
            int num = reader.ReadArrayHeader();
            int errorCode = 0;
            // Contests remains null when the array stops after ErrorCode; for example, [0] decodes
            // to ErrorCode 0 and Contests null.
            List<global::Models.Contest> contests = default;
            

            for (int i = 0; i < num; i++)
            {
                switch (i)
                {
					case 0:
						errorCode = reader.ReadInt32();
						break;
					case 1:
						contests = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.Contest>>().Deserialize(ref reader, options);
						break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var result = new global::Models.Msgs.GetRegisteringContestsRspMsg();
            result.ErrorCode = errorCode;
            result.Contests = contests;
            return result;
        }

    }
}
