/*
 * Writes a RegisterContestRspMsg as a two-element MessagePack array of the int ErrorCode and the
 * Contest, and reads it back by index. The Contest is serialized by the formatter that
 * options.Resolver supplies for that type, so its inner layout is decided there.
 */
using MessagePack;
using MessagePack.Formatters;
using System;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class RegisterContestRspMsgFormatter : IMessagePackFormatter<RegisterContestRspMsg>
    {

        public void Serialize(ref MessagePackWriter writer, RegisterContestRspMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver formatterResolver = options.Resolver;
            
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            formatterResolver.GetFormatterWithVerify<global::Models.Contest>().Serialize(ref writer, value.Contest, options);
        }

        public RegisterContestRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            IFormatterResolver formatterResolver = options.Resolver;
            
            int num = reader.ReadArrayHeader();
            int errorCode = 0;
            // Contest keeps its default value when the array holds only the error code; for
            // example, [2] gives ErrorCode 2 and no Contest.
            global::Models.Contest contest = default;
            

            for (int i = 0; i < num; i++)
            {
                switch (i)
                {
					case 0:
						errorCode = reader.ReadInt32();
						break;
					case 1:
						// GetFormatterWithVerify throws if the resolver has no Contest formatter.
						contest = formatterResolver.GetFormatterWithVerify<global::Models.Contest>().Deserialize(ref reader, options);
						break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var result = new global::Models.Msgs.RegisterContestRspMsg();
            result.ErrorCode = errorCode;
            result.Contest = contest;
            return result;
        }

    }
}
