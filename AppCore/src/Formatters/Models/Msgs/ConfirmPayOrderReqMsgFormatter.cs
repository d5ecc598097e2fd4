/*
 * Writes a ConfirmPayOrderReqMsg as the two-slot array [PlatformId, RawRequest] and reads it back
 * by position. PlatformId is a plain int, and RawRequest is a string passed through the resolver's
 * string formatter, so a null RawRequest round-trips as null.
 */
using MessagePack;
using MessagePack.Formatters;
using System;
using Models.Msgs;
using Models;
using Network;

namespace AppCore.Formatters.Models.Msgs
{
	public sealed class ConfirmPayOrderReqMsgFormatter : IMessagePackFormatter<ConfirmPayOrderReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ConfirmPayOrderReqMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver resolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.PlatformId);
            // RawRequest is written as a single string value; its content is not inspected here.
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.RawRequest, options);
        }
        public ConfirmPayOrderReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            IFormatterResolver resolver = options.Resolver;
            // Any number of slots is accepted: zero slots give PlatformId 0 and a null RawRequest,
            // and slots past index 1 are skipped.
            int num = reader.ReadArrayHeader();
            int platformId = 0;
            string rawRequest = null;
            for (int i = 0; i < num; i++)
            {
                int num2 = i;
                switch (num2)
                {
                    case 0:
                        // A stored integer outside int range makes ReadInt32 throw.
                        platformId = reader.ReadInt32();
                        break;
                    case 1:
                        rawRequest = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            return new ConfirmPayOrderReqMsg{ PlatformId = platformId, RawRequest = rawRequest };
        }
    }
}
