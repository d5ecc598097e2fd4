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
    /// Maps RebindMobileRspMsg to a two-element MessagePack array holding ErrorCode at index 0 and
    /// the Account string at index 1.
    /// </summary>
    public sealed class RebindMobileRspMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.RebindMobileRspMsg> {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.RebindMobileRspMsg value, MessagePackSerializerOptions options) {
            var _resolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            _resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Account, options);
        }

        public global::Models.Msgs.RebindMobileRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options) {
            // A nil where the array should start throws instead of yielding null.
            if (reader.TryReadNil()) {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            var _resolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int errorCode = default(int);
            string account = default(string);

            // An empty array gives ErrorCode 0 and Account null, and a one-element array sets only
            // ErrorCode. Anything past index 1 is skipped.
            for (int i = 0; i < length; i++) {
                switch (i) {
                    case 0:
                        // ReadInt32 throws if the first element is not an integer that fits in an
                        // int.
                        errorCode = reader.ReadInt32();
                        break;
                    case 1:
                        account = _resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            return new global::Models.Msgs.RebindMobileRspMsg {
                ErrorCode = errorCode,
                Account = account
            };
        }
    }
}
