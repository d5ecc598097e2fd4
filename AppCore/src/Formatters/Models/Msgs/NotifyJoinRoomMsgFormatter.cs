/*
 * Converts a notice that a member joined a room to and from a six-element MessagePack array. The
 * order is TeamIndex, MemberIndex, UserId, Info, IsOwner, State. The integers and the boolean are
 * written directly, while Info and State are passed to the formatters that options.Resolver
 * supplies for Models.PlayerInfo and Models.RoomMemberState. Deserialize maps each position back
 * to its field, so both methods must keep the same order.
 */
using System;
using System.Buffers;
using MessagePack;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class NotifyJoinRoomMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.NotifyJoinRoomMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.NotifyJoinRoomMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            
            // For example, TeamIndex 1, MemberIndex 2 and UserId 42 begin the output with 0x96
            // 0x01 0x02 0x2A. The bytes from the PlayerInfo formatter follow, then 0xC3 for an
            // owner or 0xC2 otherwise, then the State bytes.
            writer.WriteArrayHeader(6);
            writer.Write(value.TeamIndex);
            writer.Write(value.MemberIndex);
            writer.Write(value.UserId);
            // GetFormatterWithVerify throws when the resolver has no formatter for the type, so
            // the options must cover both PlayerInfo and RoomMemberState.
            formatterResolver.GetFormatterWithVerify<global::Models.PlayerInfo>().Serialize(ref writer, value.Info, options);
            writer.Write(value.IsOwner);
            formatterResolver.GetFormatterWithVerify<global::Models.RoomMemberState>().Serialize(ref writer, value.State, options);
        }

        public global::Models.Msgs.NotifyJoinRoomMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __TeamIndex__ = default(System.Int32);
            var __MemberIndex__ = default(System.Int32);
            var __UserId__ = default(System.Int32);
            // Locals start at their defaults, so any position missing from a short array leaves
            // its field at that default. For example, a three-element array fills only the three
            // indices and UserId.
            var __Info__ = default(global::Models.PlayerInfo);
            var __IsOwner__ = default(System.Boolean);
            var __State__ = default(global::Models.RoomMemberState);

            for (int i = 0; i < length; i++)
            {
                var key = i;

                switch (key)
                {
                    case 0:
                        __TeamIndex__ = reader.ReadInt32();
                        break;
                    case 1:
                        __MemberIndex__ = reader.ReadInt32();
                        break;
                    case 2:
                        __UserId__ = reader.ReadInt32();
                        break;
                    case 3:
                        // The nested formatter consumes the whole PlayerInfo value, so position 4
                        // is read from the correct place.
                        __Info__ = formatterResolver.GetFormatterWithVerify<global::Models.PlayerInfo>().Deserialize(ref reader, options);
                        break;
                    case 4:
                        // ReadBoolean accepts only a MessagePack true or false and throws on any
                        // other type at this position.
                        __IsOwner__ = reader.ReadBoolean();
                        break;
                    case 5:
                        __State__ = formatterResolver.GetFormatterWithVerify<global::Models.RoomMemberState>().Deserialize(ref reader, options);
                        break;
                    // Positions beyond 5 are skipped, letting a sender append fields without
                    // breaking this reader.
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.NotifyJoinRoomMsg();
            ____result.TeamIndex = __TeamIndex__;
            ____result.MemberIndex = __MemberIndex__;
            ____result.UserId = __UserId__;
            ____result.Info = __Info__;
            ____result.IsOwner = __IsOwner__;
            ____result.State = __State__;
            return ____result;
        }
    }
}
