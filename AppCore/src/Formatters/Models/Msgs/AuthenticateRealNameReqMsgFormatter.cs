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
    /// Maps AuthenticateRealNameReqMsg to and from a two-element MessagePack array, with Name at
    /// index 0 and IdCard at index 1; Serialize and Deserialize must keep the same positions, or
    /// values end up in the wrong properties.
    /// </summary>
    public sealed class AuthenticateRealNameReqMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.AuthenticateRealNameReqMsg> {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.AuthenticateRealNameReqMsg value, MessagePackSerializerOptions options) {
            var _resolver = options.Resolver;
            // The header count must equal the number of values written below it, here two strings.
            writer.WriteArrayHeader(2);
            _resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Name, options);
            _resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.IdCard, options);
        }

        public global::Models.Msgs.AuthenticateRealNameReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options) {
            // A nil where the array should start throws here, so no null message is ever returned.
            if (reader.TryReadNil()) {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            var _resolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            string name = default(string);
            string idCard = default(string);

            // Fields are matched by array position. If the array holds one element, IdCard stays
            // null, and elements past index 1 are skipped so that a longer array still parses.
            for (int i = 0; i < length; i++) {
                switch (i) {
                    case 0:
                        name = _resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 1:
                        idCard = _resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            return new global::Models.Msgs.AuthenticateRealNameReqMsg {
                Name = name,
                IdCard = idCard
            };
        }
    }
}
