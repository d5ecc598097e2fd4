// 代码自动生成，请勿修改
#pragma warning disable 1591
#pragma warning disable 169
#pragma warning disable 1570
#pragma warning disable 0219
using System;
using System.Buffers;
using MessagePack;
using MessagePack.Internal;
using MessagePack.Formatters;
using AppCore.Formatters.Models;

namespace AppCore.Formatters.Models.Msgs {
    /// <summary>
    /// Maps ModifyPasswordReqMsg to a five-element MessagePack array: PlatformId as an integer at
    /// index 0, then Account, OldPassword, NewPassword and AuthCode as strings at indexes 1 through
    /// 4.
    /// </summary>
    public sealed class ModifyPasswordReqMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.ModifyPasswordReqMsg> {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.ModifyPasswordReqMsg value, MessagePackSerializerOptions options) {
            var _resolver = options.Resolver;
            writer.WriteArrayHeader(5);
            // PlatformId is written directly as an integer. The strings after it go through the
            // string formatter that GetFormatterWithVerify fetches from the resolver, and that
            // call throws if the resolver has none.
            writer.Write(value.PlatformId);
            _resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Account, options);
            _resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.OldPassword, options);
            _resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.NewPassword, options);
            _resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.AuthCode, options);
        }

        public global::Models.Msgs.ModifyPasswordReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options) {
            // A nil where the array should start throws instead of yielding null.
            if (reader.TryReadNil()) {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            var _resolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int platformId = default(int);
            string account = default(string);
            string oldPassword = default(string);
            string newPassword = default(string);
            string authCode = default(string);

            // Positions drive assignment. With length 3, PlatformId, Account and OldPassword are
            // set while NewPassword and AuthCode stay null. Elements past index 4 are skipped with
            // reader.Skip, which consumes one whole value including any nested contents.
            for (int i = 0; i < length; i++) {
                switch (i) {
                    case 0:
                        // ReadInt32 throws if the element at index 0 is not an integer or does not
                        // fit in an int.
                        platformId = reader.ReadInt32();
                        break;
                    case 1:
                        account = _resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        oldPassword = _resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 3:
                        newPassword = _resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 4:
                        authCode = _resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            return new global::Models.Msgs.ModifyPasswordReqMsg {
                PlatformId = platformId,
                Account = account,
                OldPassword = oldPassword,
                NewPassword = newPassword,
                AuthCode = authCode
            };
        }
    }
}
