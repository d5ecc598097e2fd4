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
    /// Maps NotifyLeaveFightMsg to a one-element MessagePack array holding the UserId integer.
    /// </summary>
    public sealed class NotifyLeaveFightMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.NotifyLeaveFightMsg> {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.NotifyLeaveFightMsg value, MessagePackSerializerOptions options) {
            var _resolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.UserId);
        }

        public global::Models.Msgs.NotifyLeaveFightMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options) {
            // A nil where the array should start throws instead of yielding null.
            if (reader.TryReadNil()) {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            var _resolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int userId = default(int);

            // An empty array yields UserId 0, which cannot be told apart from a sent zero, and
            // later elements are skipped. ReadInt32 throws on a non-integer or on a value outside
            // the int range.
            for (int i = 0; i < length; i++) {
                switch (i) {
                    case 0:
                        userId = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            return new global::Models.Msgs.NotifyLeaveFightMsg {
                UserId = userId
            };
        }
    }
}
