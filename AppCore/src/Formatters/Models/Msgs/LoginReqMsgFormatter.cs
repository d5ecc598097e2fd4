/*
 * Maps a LoginReqMsg to a ten-element MessagePack array and back, one property per fixed index.
 * Integers and booleans go straight through the writer and reader. Strings, AccountType and
 * ClientOperatingSystem go through formatters from options.Resolver, so their encoding depends on
 * the configured resolver. Deserialize refuses nil and reads the array length. It fills locals by
 * index and only then builds the message, so any element missing from a short array keeps its
 * default.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class LoginReqMsgFormatter : IMessagePackFormatter<global::Models.Msgs.LoginReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.LoginReqMsg value, MessagePackSerializerOptions options)
        {
            global::MessagePack.IFormatterResolver resolver = options.Resolver;
            // The count 10 must match the number of writes below. Adding a field means raising it
            // and adding a case with the same index in Deserialize.
            writer.WriteArrayHeader(10);
            // The write order defines the indexes: PlatformId 0, AccountType 1, Account 2,
            // Password 3, IsThirdGuest 4, RawRequst 5, Device 6, EnabledAntiAddiction 7, SharerId
            // 8, OperatingSystem 9.
            writer.Write(value.PlatformId);
            resolver.GetFormatterWithVerify<global::Models.AccountType>().Serialize(ref writer, value.AccountType, options);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Account, options);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Password, options);
            // Booleans are written as MessagePack true or false and read back with ReadBoolean at
            // indexes 4 and 7.
            writer.Write(value.IsThirdGuest);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.RawRequst, options);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Device, options);
            writer.Write(value.EnabledAntiAddiction);
            writer.Write(value.SharerId);
            resolver.GetFormatterWithVerify<global::BaseTypes.ClientOperatingSystem>().Serialize(ref writer, value.OperatingSystem, options);
        }

        public global::Models.Msgs.LoginReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            global::MessagePack.IFormatterResolver resolver = options.Resolver;
            // ReadArrayHeader returns how many elements follow. The loop runs exactly that many
            // times, so the reader ends after the whole message.
            int length = reader.ReadArrayHeader();
            int platformId = default;
            global::Models.AccountType accountType = default;
            string account = default;
            string password = default;
            bool isThirdGuest = default;
            string rawRequst = default;
            string device = default;
            bool enabledAntiAddiction = default;
            int sharerId = default;
            global::BaseTypes.ClientOperatingSystem operatingSystem = default;
            // Example: a sender with eight elements leaves sharerId at 0 and operatingSystem at
            // its default. A sender with twelve has indexes 10 and 11 skipped.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // ReadInt32 throws when the stored integer does not fit in an int.
                        platformId = reader.ReadInt32();
                        continue;
                    case 1:
                        accountType = resolver.GetFormatterWithVerify<global::Models.AccountType>().Deserialize(ref reader, options);
                        continue;
                    case 2:
                        account = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 3:
                        password = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 4:
                        isThirdGuest = reader.ReadBoolean();
                        continue;
                    case 5:
                        rawRequst = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 6:
                        device = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 7:
                        enabledAntiAddiction = reader.ReadBoolean();
                        continue;
                    case 8:
                        sharerId = reader.ReadInt32();
                        continue;
                    case 9:
                        operatingSystem = resolver.GetFormatterWithVerify<global::BaseTypes.ClientOperatingSystem>().Deserialize(ref reader, options);
                        continue;
                    default:
                        reader.Skip();
                        continue;
                }
            }

            // The message is created only after every element has been read, so a read that fails
            // partway throws before any object is built.
            var __result = new global::Models.Msgs.LoginReqMsg();
            __result.PlatformId = platformId;
            __result.AccountType = accountType;
            __result.Account = account;
            __result.Password = password;
            __result.IsThirdGuest = isThirdGuest;
            __result.RawRequst = rawRequst;
            __result.Device = device;
            __result.EnabledAntiAddiction = enabledAntiAddiction;
            __result.SharerId = sharerId;
            __result.OperatingSystem = operatingSystem;

            return __result;
        }
    }
}
