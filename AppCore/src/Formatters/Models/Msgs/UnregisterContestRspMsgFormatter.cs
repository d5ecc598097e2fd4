/*
 * Encodes an UnregisterContestRspMsg as a one-element MessagePack array holding the int ErrorCode
 * and decodes it back by position.
 */
using MessagePack;
using MessagePack.Formatters;
using System;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class UnregisterContestRspMsgFormatter : IMessagePackFormatter<UnregisterContestRspMsg>
    {

        public void Serialize(ref MessagePackWriter writer, UnregisterContestRspMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver formatterResolver = options.Resolver;
            
            writer.WriteArrayHeader(1);
            // ErrorCode is written with the compact integer form the writer chooses and read back
            // with ReadInt32 at index 0.
            writer.Write(value.ErrorCode);
        }

        public UnregisterContestRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            IFormatterResolver formatterResolver = options.Resolver;
            
            int num = reader.ReadArrayHeader();
            int errorCode = 0;
            

            // An empty array leaves ErrorCode at 0, and any element after the first is skipped, so
            // [5, x] decodes to ErrorCode 5.
            for (int i = 0; i < num; i++)
            {
                switch (i)
                {
					case 0:
						errorCode = reader.ReadInt32();
						break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var result = new global::Models.Msgs.UnregisterContestRspMsg();
            result.ErrorCode = errorCode;
            return result;
        }

    }
}
