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
    /// Maps AuthenticateRealNameRspMsg to a five-element MessagePack array in the order ErrorCode,
    /// IsRealName, Age, AntiAddictionRemainingTime, Message; the case indexes in Deserialize mirror
    /// this write order.
    /// </summary>
    public sealed class AuthenticateRealNameRspMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.AuthenticateRealNameRspMsg> {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.AuthenticateRealNameRspMsg value, MessagePackSerializerOptions options) {
            var _resolver = options.Resolver;
            writer.WriteArrayHeader(5);
            // The four numeric and boolean fields go straight to the writer, which picks the
            // smallest MessagePack encoding for each number. Only the trailing string goes through
            // the resolver.
            writer.Write(value.ErrorCode);
            writer.Write(value.IsRealName);
            writer.Write(value.Age);
            writer.Write(value.AntiAddictionRemainingTime);
            _resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Message, options);
        }

        public global::Models.Msgs.AuthenticateRealNameRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options) {
            // A nil where the array should start is rejected with an exception rather than mapped
            // to null.
            if (reader.TryReadNil()) {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            var _resolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int errorCode = default(int);
            bool isRealName = default(bool);
            int age = default(int);
            long antiAddictionRemainingTime = default(long);
            string message = default(string);

            // Missing trailing elements leave their locals at default. An array of length 3, for
            // example, fills ErrorCode, IsRealName and Age, while AntiAddictionRemainingTime stays
            // 0 and Message stays null. Extra elements are skipped.
            for (int i = 0; i < length; i++) {
                switch (i) {
                    case 0:
                        // ReadInt32 accepts any MessagePack integer encoding but throws if the
                        // stored value does not fit in an int.
                        errorCode = reader.ReadInt32();
                        break;
                    case 1:
                        isRealName = reader.ReadBoolean();
                        break;
                    case 2:
                        age = reader.ReadInt32();
                        break;
                    case 3:
                        antiAddictionRemainingTime = reader.ReadInt64();
                        break;
                    case 4:
                        message = _resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            return new global::Models.Msgs.AuthenticateRealNameRspMsg {
                ErrorCode = errorCode,
                IsRealName = isRealName,
                Age = age,
                AntiAddictionRemainingTime = antiAddictionRemainingTime,
                Message = message
            };
        }
    }
}
