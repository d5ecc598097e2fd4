/*
 * Encodes a request holding a single Buy flag as a one-element MessagePack array and decodes it by
 * position into a new message.
 */
using System;
using System.Buffers;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models.Msgs
{

    public sealed class PVEBuyRebornReqMsgFormatter : IMessagePackFormatter<global::Models.Msgs.PVEBuyRebornReqMsg>
    {

        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.PVEBuyRebornReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.Buy);
        }

        public global::Models.Msgs.PVEBuyRebornReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // Buy defaults to false, so an empty array decodes the same as an explicit false.
            var __Buy__ = default(bool);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // ReadBoolean throws if the element is not a MessagePack boolean, so an
                        // integer 1 sent for Buy is not taken as true.
                        __Buy__ = reader.ReadBoolean();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.PVEBuyRebornReqMsg();
            ____result.Buy = __Buy__;
            return ____result;
        }
    }

}
