/*
 * Converts a kick-out request to and from a one-element MessagePack array that holds
 * KickedoutUserId as a 32-bit integer.
 */
using System;
using System.Buffers;
using MessagePack;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class KickoutRoomMemberReqMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.KickoutRoomMemberReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.KickoutRoomMemberReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            
            writer.WriteArrayHeader(1);
            // The id takes the smallest integer encoding. For example, 300 is written as 0xCD 0x01
            // 0x2C, a uint16, after the 0x91 header.
            writer.Write(value.KickedoutUserId);
        }

        public global::Models.Msgs.KickoutRoomMemberReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            // ReadArrayHeader throws if the next value is not an array, so a bare integer without
            // the header is not accepted.
            var length = reader.ReadArrayHeader();
            var __KickedoutUserId__ = default(System.Int32);

            // Elements after position 0 are skipped, and an empty array leaves KickedoutUserId at
            // 0.
            for (int i = 0; i < length; i++)
            {
                var key = i;

                switch (key)
                {
                    case 0:
                        __KickedoutUserId__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.KickoutRoomMemberReqMsg();
            ____result.KickedoutUserId = __KickedoutUserId__;
            return ____result;
        }
    }
}
