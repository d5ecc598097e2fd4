/*
 * Writes a SendSmsAuthCodeRspMsg as [ErrorCode, ValidityTime], two plain integers, and reads them
 * back by slot index; neither field goes through the resolver.
 */
using MessagePack;
using MessagePack.Formatters;
using System;
using Models.Msgs;
using Models;
using Network;

namespace AppCore.Formatters.Models.Msgs
{
	public sealed class SendSmsAuthCodeRspMsgFormatter : IMessagePackFormatter<SendSmsAuthCodeRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, SendSmsAuthCodeRspMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            // Both values are untagged ints, so their order here must match the case order in
            // Deserialize.
            writer.Write(value.ValidityTime);
        }
        public SendSmsAuthCodeRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            IFormatterResolver formatterResolver = options.Resolver;
            int num = reader.ReadArrayHeader();
            int errorCode = 0;
            // An array with only one slot leaves ValidityTime at 0, and an empty one leaves both
            // fields at 0.
            int validityTime = 0;
            for (int i = 0; i < num; i++)
            {
                int num2 = i;
                switch (num2)
                {
                    case 0:
                        errorCode = reader.ReadInt32();
                        break;
                    case 1:
                        // Any integer in int range is accepted; a larger stored value makes
                        // ReadInt32 throw.
                        validityTime = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            return new SendSmsAuthCodeRspMsg() { ErrorCode = errorCode, ValidityTime = validityTime };
        }
    }
}
