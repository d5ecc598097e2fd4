/*
 * Converts a notice that a room member's info changed to and from a two-element MessagePack array:
 * UserId as a 32-bit integer, then Info. Info is encoded by the formatter that options.Resolver
 * supplies for Models.PlayerInfo, so both methods depend on that resolver. Deserialize reads by
 * position in the same order.
 */
using System;
using System.Buffers;
using MessagePack;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class NotifyRoomMemberInfoChangedMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.NotifyRoomMemberInfoChangedMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.NotifyRoomMemberInfoChangedMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            
            writer.WriteArrayHeader(2);
            writer.Write(value.UserId);
            // GetFormatterWithVerify throws if the resolver has no PlayerInfo formatter, so the
            // options must include one.
            formatterResolver.GetFormatterWithVerify<global::Models.PlayerInfo>().Serialize(ref writer, value.Info, options);
        }

        public global::Models.Msgs.NotifyRoomMemberInfoChangedMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __UserId__ = default(System.Int32);
            // If the array holds only the UserId, Info keeps its default value.
            var __Info__ = default(global::Models.PlayerInfo);

            for (int i = 0; i < length; i++)
            {
                var key = i;

                switch (key)
                {
                    case 0:
                        __UserId__ = reader.ReadInt32();
                        break;
                    case 1:
                        // The nested formatter reads the entire PlayerInfo value, leaving the
                        // reader at the next element so extra positions can be skipped cleanly.
                        __Info__ = formatterResolver.GetFormatterWithVerify<global::Models.PlayerInfo>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.NotifyRoomMemberInfoChangedMsg();
            ____result.UserId = __UserId__;
            ____result.Info = __Info__;
            return ____result;
        }
    }
}
