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
    /// Maps NotifyQuitFightMsg to a one-element MessagePack array holding the MapName string, which
    /// is written and read through the resolver's string formatter.
    /// </summary>
    public sealed class NotifyQuitFightMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.NotifyQuitFightMsg> {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.NotifyQuitFightMsg value, MessagePackSerializerOptions options) {
            var _resolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // GetFormatterWithVerify throws if the resolver has no formatter registered for
            // string.
            _resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.MapName, options);
        }

        public global::Models.Msgs.NotifyQuitFightMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options) {
            // A nil where the array should start throws instead of yielding null.
            if (reader.TryReadNil()) {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            var _resolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            string mapName = default(string);

            // With an empty array MapName stays null. Elements after index 0 are skipped so that
            // the reader still ends after this message.
            for (int i = 0; i < length; i++) {
                switch (i) {
                    case 0:
                        mapName = _resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            return new global::Models.Msgs.NotifyQuitFightMsg {
                MapName = mapName
            };
        }
    }
}
