/*
 * Maps a SendSmsAuthCodeReqMsg onto the two-slot array [NationCode, Mobile] and back. Both slots
 * are strings handled by the resolver's string formatter, so nothing in the data tells them apart
 * except their position.
 */
using MessagePack;
using MessagePack.Formatters;
using System;
using Models.Msgs;
using Models;
using Network;

namespace AppCore.Formatters.Models.Msgs
{
	public sealed class SendSmsAuthCodeReqMsgFormatter : IMessagePackFormatter<SendSmsAuthCodeReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, SendSmsAuthCodeReqMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver resolver = options.Resolver;
            writer.WriteArrayHeader(2);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.NationCode, options);
            // Mobile must stay second; swapping the two writes would make Deserialize put the
            // mobile number into NationCode without any error.
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Mobile, options);
        }
        public SendSmsAuthCodeReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            IFormatterResolver resolver = options.Resolver;
            int num = reader.ReadArrayHeader();
            // Both fields start null, so a one-slot array yields a message with only NationCode
            // set.
            string nationCode = null;
            string mobile = null;
            for (int i = 0; i < num; i++)
            {
                int num2 = i;
                switch (num2)
                {
                    case 0:
                        nationCode = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 1:
                        mobile = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Slots after Mobile are skipped one value at a time, which leaves the
                        // reader aligned at the end of the array.
                        reader.Skip();
                        break;
                }
            }
            return new SendSmsAuthCodeReqMsg() { NationCode = nationCode, Mobile = mobile };
        }
    }
}
