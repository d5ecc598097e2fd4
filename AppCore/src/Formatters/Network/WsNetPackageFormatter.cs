/*
 * Serializes WsNetPackage as a two-element MessagePack array of Id and MessageBytes. It rebuilds
 * the package by position, passing both values to the WsNetPackage constructor.
 */
using System;
using MessagePack;
using MessagePack.Formatters;
using Network;


namespace AppCore.Formatters.Network
{
    public sealed class WsNetPackageFormatter : IMessagePackFormatter<WsNetPackage>
    {
        public void Serialize(ref MessagePackWriter writer, WsNetPackage value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.Id);
            // MessageBytes uses the resolver's ArraySegment<byte> formatter, and
            // GetFormatterWithVerify throws if none is registered.
            formatterResolver.GetFormatterWithVerify<ArraySegment<byte>>().Serialize(ref writer, value.MessageBytes,
                options);
        }

        public WsNetPackage Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Nil in place of the array throws instead of returning a package.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            ushort __Id__ = default(ushort);
            ArraySegment<byte> __MessageBytes__ = default(ArraySegment<byte>);

            // Position decides the field: index 0 is read as the ushort Id and index 1 as the byte
            // segment. Missing trailing elements keep their defaults, so an empty array yields Id
            // 0 and default(ArraySegment<byte>).
            for (int i = 0; i < length; i++)
            {
                var key = i;
                switch (key)
                {
                    case 0:
                        __Id__ = reader.ReadUInt16();
                        break;
                    case 1:
                        __MessageBytes__ = formatterResolver.GetFormatterWithVerify<ArraySegment<byte>>()
                            .Deserialize(ref reader, options);
                        break;
                    default:
                        // Elements past index 1 are skipped unread, so only the first two matter.
                        reader.Skip();
                        break;
                }
            }

            var __result__ = new WsNetPackage(__Id__, __MessageBytes__);
            {
                __result__.Id = __Id__;
                __result__.MessageBytes = __MessageBytes__;
            }

            return __result__;
        }
    }
}
