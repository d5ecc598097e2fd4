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
    /// Maps ReportStandbyMsg, which has no fields, to an empty MessagePack array.
    /// </summary>
    public sealed class ReportStandbyMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.ReportStandbyMsg> {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.ReportStandbyMsg value, MessagePackSerializerOptions options) {
            var _resolver = options.Resolver;
            // Writing a zero-length header still gives the message one value in the stream, so the
            // reader has something to consume.
            writer.WriteArrayHeader(0);
        }

        public global::Models.Msgs.ReportStandbyMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options) {
            // A nil in place of the array throws rather than returning null.
            if (reader.TryReadNil()) {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            var _resolver = options.Resolver;
            var length = reader.ReadArrayHeader();

            // Case 0 falls through to default, so each element of a non-empty array is skipped and
            // an empty message is returned whatever it contained.
            for (int i = 0; i < length; i++) {
                switch (i) {
                    case 0:
                    default:
                        reader.Skip();
                        break;
                }
            }

            return new global::Models.Msgs.ReportStandbyMsg {};
        }
    }
}
