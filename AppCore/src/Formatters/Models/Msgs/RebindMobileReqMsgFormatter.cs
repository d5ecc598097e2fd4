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
    /// Maps RebindMobileReqMsg to a four-element MessagePack array of strings with NationCode,
    /// Mobile, Password and AuthCode at indexes 0 to 3, the same layout BindMobileReqMsgFormatter
    /// uses.
    /// </summary>
    public sealed class RebindMobileReqMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.RebindMobileReqMsg> {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.RebindMobileReqMsg value, MessagePackSerializerOptions options) {
            var _resolver = options.Resolver;
            // The header count of four must equal the number of writes below it.
            writer.WriteArrayHeader(4);
            // GetFormatterWithVerify throws if the resolver has no formatter for string.
            _resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.NationCode, options);
            _resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Mobile, options);
            _resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Password, options);
            _resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.AuthCode, options);
        }

        public global::Models.Msgs.RebindMobileReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options) {
            // A nil at the top level throws instead of returning a null message.
            if (reader.TryReadNil()) {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            var _resolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            string nationCode = default(string);
            string mobile = default(string);
            string password = default(string);
            string authCode = default(string);

            // A shorter array leaves the later strings null: length 1 sets only NationCode.
            // Indexes past 3 are skipped so that longer arrays still parse.
            for (int i = 0; i < length; i++) {
                switch (i) {
                    case 0:
                        nationCode = _resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 1:
                        mobile = _resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        password = _resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 3:
                        authCode = _resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            return new global::Models.Msgs.RebindMobileReqMsg {
                NationCode = nationCode,
                Mobile = mobile,
                Password = password,
                AuthCode = authCode
            };
        }
    }
}
