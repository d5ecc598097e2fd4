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
    /// Maps SetIsThirdGuestReqMsg to a one-element MessagePack array holding the IsThirdGuest
    /// boolean.
    /// </summary>
    public sealed class SetIsThirdGuestReqMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.SetIsThirdGuestReqMsg> {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.SetIsThirdGuestReqMsg value, MessagePackSerializerOptions options) {
            var _resolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.IsThirdGuest);
        }

        public global::Models.Msgs.SetIsThirdGuestReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options) {
            // A nil where the array should start throws instead of yielding null.
            if (reader.TryReadNil()) {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            var _resolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            bool isThirdGuest = default(bool);

            // An empty array yields IsThirdGuest false, which cannot be told apart from a sent
            // false, and elements past index 0 are skipped. ReadBoolean throws if index 0 is not a
            // boolean.
            for (int i = 0; i < length; i++) {
                switch (i) {
                    case 0:
                        isThirdGuest = reader.ReadBoolean();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            return new global::Models.Msgs.SetIsThirdGuestReqMsg {
                IsThirdGuest = isThirdGuest
            };
        }
    }
}
