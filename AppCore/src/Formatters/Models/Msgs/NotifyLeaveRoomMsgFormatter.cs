/*
 * Converts a notice that a member left a room to and from a three-element MessagePack array in the
 * order UserId, OwnerUserId, Kickedout. The first two are 32-bit integers and the last is a
 * boolean. Deserialize maps each position back to its field, so the order in Serialize and in the
 * cases below must stay the same.
 */
using System;
using System.Buffers;
using MessagePack;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class NotifyLeaveRoomMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.NotifyLeaveRoomMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.NotifyLeaveRoomMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            
            // For example, UserId 4, OwnerUserId 9 and Kickedout true encode as 0x93 0x04 0x09
            // 0xC3.
            writer.WriteArrayHeader(3);
            writer.Write(value.UserId);
            writer.Write(value.OwnerUserId);
            writer.Write(value.Kickedout);
        }

        public global::Models.Msgs.NotifyLeaveRoomMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                // Nil is rejected by throwing rather than read as a notice with all fields at
                // their defaults.
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __UserId__ = default(System.Int32);
            var __OwnerUserId__ = default(System.Int32);
            var __Kickedout__ = default(System.Boolean);

            // A two-element array fills both ids and leaves Kickedout false. Positions past 2 are
            // skipped.
            for (int i = 0; i < length; i++)
            {
                var key = i;

                switch (key)
                {
                    case 0:
                        __UserId__ = reader.ReadInt32();
                        break;
                    case 1:
                        __OwnerUserId__ = reader.ReadInt32();
                        break;
                    case 2:
                        // Position 2 must hold a MessagePack boolean; ReadBoolean throws on an
                        // integer such as 0 or 1.
                        __Kickedout__ = reader.ReadBoolean();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.NotifyLeaveRoomMsg();
            ____result.UserId = __UserId__;
            ____result.OwnerUserId = __OwnerUserId__;
            ____result.Kickedout = __Kickedout__;
            return ____result;
        }
    }
}
