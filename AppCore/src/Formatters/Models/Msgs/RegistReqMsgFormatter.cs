/*
 * Converts a RegistReqMsg to a six-element MessagePack array and back, with each property bound to
 * a fixed array index. The two integers are written directly, and the four strings go through the
 * string formatter from options.Resolver. Deserialize throws on nil and reads up to six known
 * indexes into locals. It skips any elements beyond them and then builds the message.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class RegistReqMsgFormatter : IMessagePackFormatter<global::Models.Msgs.RegistReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.RegistReqMsg value, MessagePackSerializerOptions options)
        {
            global::MessagePack.IFormatterResolver resolver = options.Resolver;
            // The write order sets the indexes: PlatformId 0, Account 1, Password 2, AuthCode 3,
            // Device 4, SharerId 5. The Deserialize switch must use the same numbering.
            writer.WriteArrayHeader(6);
            writer.Write(value.PlatformId);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Account, options);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Password, options);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.AuthCode, options);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Device, options);
            writer.Write(value.SharerId);
        }

        public global::Models.Msgs.RegistReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            global::MessagePack.IFormatterResolver resolver = options.Resolver;
            int length = reader.ReadArrayHeader();
            int platformId = default;
            string account = default;
            string password = default;
            string authCode = default;
            string device = default;
            int sharerId = default;
            // Example: a four-element array fills platformId through authCode and leaves device
            // null and sharerId 0. A seven-element array has index 6 skipped.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        platformId = reader.ReadInt32();
                        continue;
                    case 1:
                        account = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 2:
                        password = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 3:
                        authCode = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 4:
                        device = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 5:
                        sharerId = reader.ReadInt32();
                        continue;
                    default:
                        // Skip consumes a whole unknown element, including any nested array or
                        // map, so the reads that follow stay aligned.
                        reader.Skip();
                        continue;
                }
            }

            // Locals are copied onto a new instance only after the full array has been consumed.
            var __result = new global::Models.Msgs.RegistReqMsg();
            __result.PlatformId = platformId;
            __result.Account = account;
            __result.Password = password;
            __result.AuthCode = authCode;
            __result.Device = device;
            __result.SharerId = sharerId;

            return __result;
        }
    }
}
