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
    /// Maps NotifyEnterFightMsg to a one-element MessagePack array whose only element is the
    /// Player, encoded by whatever formatter the resolver supplies for Models.Player.
    /// </summary>
    public sealed class NotifyEnterFightMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.NotifyEnterFightMsg> {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.NotifyEnterFightMsg value, MessagePackSerializerOptions options) {
            var _resolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // The Player is written as one nested value inside this array, and its layout is left
            // entirely to the Player formatter.
            _resolver.GetFormatterWithVerify<global::Models.Player>().Serialize(ref writer, value.Player, options);
        }

        public global::Models.Msgs.NotifyEnterFightMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options) {
            // A nil where the array should start throws instead of yielding null.
            if (reader.TryReadNil()) {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            var _resolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            global::Models.Player player = default(global::Models.Player);

            // An empty array leaves Player null. Any element after index 0 is skipped as one whole
            // value, however deeply nested.
            for (int i = 0; i < length; i++) {
                switch (i) {
                    case 0:
                        player = _resolver.GetFormatterWithVerify<global::Models.Player>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            return new global::Models.Msgs.NotifyEnterFightMsg {
                Player = player
            };
        }
    }
}
