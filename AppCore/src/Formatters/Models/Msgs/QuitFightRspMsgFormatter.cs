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
    /// Maps QuitFightRspMsg to a two-element MessagePack array with ErrorCode at index 0 and
    /// MapName at index 1.
    /// </summary>
    public sealed class QuitFightRspMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.QuitFightRspMsg> {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.QuitFightRspMsg value, MessagePackSerializerOptions options) {
            var _resolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            _resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.MapName, options);
        }

        public global::Models.Msgs.QuitFightRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options) {
            // A nil where the array should start throws instead of yielding null.
            if (reader.TryReadNil()) {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            var _resolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            int errorCode = default(int);
            string mapName = default(string);

            // Elements are matched by index. An array holding only the integer 5 yields ErrorCode
            // 5 and MapName null, and elements past index 1 are skipped.
            for (int i = 0; i < length; i++) {
                switch (i) {
                    case 0:
                        // ReadInt32 throws if index 0 holds a non-integer or a value outside the
                        // int range.
                        errorCode = reader.ReadInt32();
                        break;
                    case 1:
                        mapName = _resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            return new global::Models.Msgs.QuitFightRspMsg {
                ErrorCode = errorCode,
                MapName = mapName
            };
        }
    }
}
