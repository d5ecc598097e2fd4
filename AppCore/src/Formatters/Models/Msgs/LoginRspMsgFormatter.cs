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
    /// Maps LoginRspMsg to a nine-element MessagePack array holding ErrorCode, ServerTimestamp,
    /// ServerBaseUtcOffset, IsGuest, Token, RawResult, IsRealName, Age and
    /// AntiAddictionRemainingTime at indexes 0 through 8, in that order in both methods.
    /// </summary>
    public sealed class LoginRspMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.LoginRspMsg> {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.LoginRspMsg value, MessagePackSerializerOptions options) {
            var _resolver = options.Resolver;
            // The count of nine must match the writes that follow. With a mismatch, the reader
            // would take the next value in the stream as part of this message, or treat one of its
            // values as the next.
            writer.WriteArrayHeader(9);
            writer.Write(value.ErrorCode);
            writer.Write(value.ServerTimestamp);
            // The offset is the only field that is neither a primitive nor a string. Its encoding
            // is whatever the resolver's TimeSpan formatter produces, so the reading side needs a
            // resolver with a matching TimeSpan formatter.
            _resolver.GetFormatterWithVerify<System.TimeSpan>().Serialize(ref writer, value.ServerBaseUtcOffset, options);
            writer.Write(value.IsGuest);
            _resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Token, options);
            _resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.RawResult, options);
            writer.Write(value.IsRealName);
            writer.Write(value.Age);
            writer.Write(value.AntiAddictionRemainingTime);
        }

        public global::Models.Msgs.LoginRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options) {
            // A nil where the array should start throws instead of yielding null.
            if (reader.TryReadNil()) {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            var _resolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int errorCode = default(int);
            long serverTimestamp = default(long);
            System.TimeSpan serverBaseUtcOffset = default(System.TimeSpan);
            bool isGuest = default(bool);
            string token = default(string);
            string rawResult = default(string);
            bool isRealName = default(bool);
            int age = default(int);
            long antiAddictionRemainingTime = default(long);

            // Elements are mapped by index. An array holding only the first six fields, say, fills
            // up to RawResult and leaves IsRealName false, Age 0 and AntiAddictionRemainingTime 0.
            // A longer array has its extra elements skipped.
            for (int i = 0; i < length; i++) {
                switch (i) {
                    case 0:
                        errorCode = reader.ReadInt32();
                        break;
                    case 1:
                        // ServerTimestamp and AntiAddictionRemainingTime are read as 64-bit
                        // integers, so any value the sender wrote as a long fits.
                        serverTimestamp = reader.ReadInt64();
                        break;
                    case 2:
                        serverBaseUtcOffset = _resolver.GetFormatterWithVerify<System.TimeSpan>().Deserialize(ref reader, options);
                        break;
                    case 3:
                        isGuest = reader.ReadBoolean();
                        break;
                    case 4:
                        token = _resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 5:
                        rawResult = _resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 6:
                        isRealName = reader.ReadBoolean();
                        break;
                    case 7:
                        age = reader.ReadInt32();
                        break;
                    case 8:
                        antiAddictionRemainingTime = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            return new global::Models.Msgs.LoginRspMsg {
                ErrorCode = errorCode,
                ServerTimestamp = serverTimestamp,
                ServerBaseUtcOffset = serverBaseUtcOffset,
                IsGuest = isGuest,
                Token = token,
                RawResult = rawResult,
                IsRealName = isRealName,
                Age = age,
                AntiAddictionRemainingTime = antiAddictionRemainingTime
            };
        }
    }
}
