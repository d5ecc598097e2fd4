/*
 * Converts a leave response to and from a one-element MessagePack array that holds ErrorCode as a
 * 32-bit integer. Deserialize maps position 0 back to ErrorCode.
 */
using System;
using System.Buffers;
using MessagePack;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class LeaveRoomRspMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.LeaveRoomRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.LeaveRoomRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            
            writer.WriteArrayHeader(1);
            // With ErrorCode 0, the whole output is the two bytes 0x91 0x00.
            writer.Write(value.ErrorCode);
        }

        public global::Models.Msgs.LeaveRoomRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                // A nil value is refused with InvalidOperationException instead of being read as
                // an empty response.
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(System.Int32);

            // Only position 0 is read. Later elements are skipped, and a missing one leaves
            // ErrorCode at 0, so an empty array reads the same as an explicit 0.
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

            var ____result = new global::Models.Msgs.LeaveRoomRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            return ____result;
        }
    }
}
