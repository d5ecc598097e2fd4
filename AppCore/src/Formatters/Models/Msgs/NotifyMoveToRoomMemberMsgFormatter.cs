/*
 * Converts a notice that a member moved between slots to and from a four-element MessagePack array
 * of 32-bit integers. The order is FromTeamIndex, FromMemberIndex, ToTeamIndex, ToMemberIndex.
 * Deserialize maps each position back to the field written there, so swapping two writes in
 * Serialize would silently swap the source and target on read.
 */
using System;
using System.Buffers;
using MessagePack;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class NotifyMoveToRoomMemberMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.NotifyMoveToRoomMemberMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.NotifyMoveToRoomMemberMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            
            // For example, a move from team 0 slot 1 to team 1 slot 2 encodes as 0x94 0x00 0x01
            // 0x01 0x02.
            writer.WriteArrayHeader(4);
            writer.Write(value.FromTeamIndex);
            writer.Write(value.FromMemberIndex);
            writer.Write(value.ToTeamIndex);
            writer.Write(value.ToMemberIndex);
        }

        public global::Models.Msgs.NotifyMoveToRoomMemberMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                // A nil value is refused by throwing instead of being read as a move from and to
                // index 0.
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __FromTeamIndex__ = default(System.Int32);
            var __FromMemberIndex__ = default(System.Int32);
            var __ToTeamIndex__ = default(System.Int32);
            var __ToMemberIndex__ = default(System.Int32);

            // A short array leaves the missing positions at 0. For example, two elements fill only
            // the source pair and leave both target indices at 0. Positions past 3 are skipped.
            for (int i = 0; i < length; i++)
            {
                var key = i;

                switch (key)
                {
                    case 0:
                        __FromTeamIndex__ = reader.ReadInt32();
                        break;
                    case 1:
                        __FromMemberIndex__ = reader.ReadInt32();
                        break;
                    case 2:
                        __ToTeamIndex__ = reader.ReadInt32();
                        break;
                    case 3:
                        // ReadInt32 accepts any integer encoding that fits in 32 bits and throws
                        // if the value is out of range or not an integer.
                        __ToMemberIndex__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.NotifyMoveToRoomMemberMsg();
            ____result.FromTeamIndex = __FromTeamIndex__;
            ____result.FromMemberIndex = __FromMemberIndex__;
            ____result.ToTeamIndex = __ToTeamIndex__;
            ____result.ToMemberIndex = __ToMemberIndex__;
            return ____result;
        }
    }
}
