/*
 * Converts RejectInviteRoomReqMsg to a two-element MessagePack array of RejectedUserId, an int,
 * and RoomId, a long, and back. Both are written with the writer's integer overloads and read by
 * position with ReadInt32 and ReadInt64. Swapping the two slots would assign each id to the other
 * field.
 */
using System;
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class RejectInviteRoomReqMsgFormatter : IMessagePackFormatter<RejectInviteRoomReqMsg>
    {
        public void Serialize(
            ref MessagePackWriter writer,
            RejectInviteRoomReqMsg value,
            MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;

            writer.WriteArrayHeader(2);
            writer.Write(value.RejectedUserId);
            // The writer picks the smallest integer encoding for the value, so a small RoomId
            // takes few bytes even though it is a long.
            writer.Write(value.RoomId);
        }

        public RejectInviteRoomReqMsg Deserialize(
            ref MessagePackReader reader,
            MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;

            var length = reader.ReadArrayHeader();
            var _RejectedUserId = default(int);
            // Stays 0 when only one entry arrives; for example, [12] gives RejectedUserId 12 and
            // RoomId 0.
            var _RoomId = default(long);
            

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // Index 0 must fit in an int; a larger stored number makes ReadInt32
                        // throw.
                        _RejectedUserId = reader.ReadInt32();
                        break;
                    case 1:
                        _RoomId = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.RejectInviteRoomReqMsg();
            ____result.RejectedUserId = _RejectedUserId;            ____result.RoomId = _RoomId;
            

            return ____result;
        }
    }
}
