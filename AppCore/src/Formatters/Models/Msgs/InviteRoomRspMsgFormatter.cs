/*
 * Converts an invite response to and from a one-element MessagePack array that holds ErrorCode as
 * a 32-bit integer. Deserialize reads position 0 into ErrorCode and skips any further elements.
 */
using System;
using System.Buffers;
using MessagePack;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class InviteRoomRspMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.InviteRoomRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.InviteRoomRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            
            writer.WriteArrayHeader(1);
            writer.Write(value.ErrorCode);
        }

        public global::Models.Msgs.InviteRoomRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Nil input throws rather than producing a response whose ErrorCode reads as 0.
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(System.Int32);

            // An empty array yields ErrorCode 0. An array of three elements reads the first and
            // skips the other two, so a sender that adds trailing fields can still be read.
            for (int i = 0; i < length; i++)
            {
                var key = i;

                switch (key)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.InviteRoomRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            return ____result;
        }
    }
}
