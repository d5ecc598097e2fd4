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
    /// Maps ModifyPasswordRspMsg to a two-element MessagePack array holding ErrorCode at index 0
    /// and the Password string at index 1, the same positions Deserialize reads.
    /// </summary>
    public sealed class ModifyPasswordRspMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.ModifyPasswordRspMsg> {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.ModifyPasswordRspMsg value, MessagePackSerializerOptions options) {
            var _resolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            _resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Password, options);
        }

        public global::Models.Msgs.ModifyPasswordRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options) {
            // A nil in place of the array throws rather than returning null.
            if (reader.TryReadNil()) {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            var _resolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int errorCode = default(int);
            string password = default(string);

            // An empty array yields ErrorCode 0 and Password null, and a one-element array sets
            // only ErrorCode. Further elements are skipped so that the reader ends positioned
            // after this message.
            for (int i = 0; i < length; i++) {
                switch (i) {
                    case 0:
                        errorCode = reader.ReadInt32();
                        break;
                    case 1:
                        password = _resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            return new global::Models.Msgs.ModifyPasswordRspMsg {
                ErrorCode = errorCode,
                Password = password
            };
        }
    }
}
