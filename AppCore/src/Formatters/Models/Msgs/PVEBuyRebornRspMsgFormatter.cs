/*
 * Encodes a reply carrying one int error code as a one-element MessagePack array and decodes it by
 * position into a new message.
 */
using System;
using System.Buffers;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models.Msgs
{

    public sealed class PVEBuyRebornRspMsgFormatter : IMessagePackFormatter<global::Models.Msgs.PVEBuyRebornRspMsg>
    {

        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.PVEBuyRebornRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.ErrorCode);
        }

        public global::Models.Msgs.PVEBuyRebornRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                // A nil reply throws rather than returning null.
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // ErrorCode defaults to 0 when the array is empty, so an empty reply decodes exactly
            // like one whose sender wrote 0.
            var __ErrorCode__ = default(int);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // ReadInt32 throws on an integer outside the 32-bit range rather than
                        // truncating it.
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.PVEBuyRebornRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            return ____result;
        }
    }

}
