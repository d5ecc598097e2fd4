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
    /// Maps BindMobileRspMsg to a four-element MessagePack array with ErrorCode at 0, Account at 1,
    /// IsGuest at 2 and Password at 3. The write order here, not the order of the locals in
    /// Deserialize, defines the positions.
    /// </summary>
    public sealed class BindMobileRspMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.BindMobileRspMsg> {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.BindMobileRspMsg value, MessagePackSerializerOptions options) {
            var _resolver = options.Resolver;
            writer.WriteArrayHeader(4);
            writer.Write(value.ErrorCode);
            _resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Account, options);
            writer.Write(value.IsGuest);
            _resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Password, options);
        }

        public global::Models.Msgs.BindMobileRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options) {
            // A nil instead of an array throws rather than producing a null message.
            if (reader.TryReadNil()) {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            var _resolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int errorCode = default(int);
            string account = default(string);
            string password = default(string);
            bool isGuest = default(bool);

            // The cases appear as 0, 1, 3, 2, but a switch matches by value, so index 2 still
            // reads the IsGuest boolean and index 3 the Password string, as Serialize wrote them.
            // Swapping those two bodies would make ReadBoolean meet a string and throw. Missing
            // indexes leave defaults, and extra ones are skipped.
            for (int i = 0; i < length; i++) {
                switch (i) {
                    case 0:
                        // ErrorCode is read as an int, so a stored integer outside the int range
                        // makes ReadInt32 throw.
                        errorCode = reader.ReadInt32();
                        break;
                    case 1:
                        account = _resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 3:
                        password = _resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        isGuest = reader.ReadBoolean();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            return new global::Models.Msgs.BindMobileRspMsg {
                ErrorCode = errorCode,
                Account = account,
                Password = password,
                IsGuest = isGuest
            };
        }
    }
}
