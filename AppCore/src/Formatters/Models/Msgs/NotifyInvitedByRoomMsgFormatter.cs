/*
 * Converts an invitation notice to and from a one-element MessagePack array whose only element is
 * the Info value. Both methods delegate that value to the formatter options.Resolver supplies for
 * Models.RoomInviteInfo, so its encoding lives with that formatter and both sides need the same
 * resolver.
 */
using System;
using System.Buffers;
using MessagePack;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class NotifyInvitedByRoomMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.NotifyInvitedByRoomMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.NotifyInvitedByRoomMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            
            writer.WriteArrayHeader(1);
            // GetFormatterWithVerify throws when no formatter for Models.RoomInviteInfo is
            // registered, so serializing needs a resolver that covers it.
            formatterResolver.GetFormatterWithVerify<global::Models.RoomInviteInfo>().Serialize(ref writer, value.Info, options);
        }

        public global::Models.Msgs.NotifyInvitedByRoomMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // If the array is empty, Info keeps its default value instead of being read.
            var __Info__ = default(global::Models.RoomInviteInfo);

            for (int i = 0; i < length; i++)
            {
                var key = i;

                switch (key)
                {
                    case 0:
                        // The nested formatter reads the whole Info value, so any element after it
                        // starts at the right place and is skipped below.
                        __Info__ = formatterResolver.GetFormatterWithVerify<global::Models.RoomInviteInfo>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.NotifyInvitedByRoomMsg();
            ____result.Info = __Info__;
            return ____result;
        }
    }
}
