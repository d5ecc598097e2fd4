/*
 * Writes NotifyRejectedInviteByRoomMsg as a one-element MessagePack array wrapping the Info
 * object, and reads it back. In both directions, Info is handed to the resolver's formatter for
 * Models.RoomRejectInviteInfo. This class handles only the outer array; the nested object's layout
 * is up to that formatter.
 */
using System;
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class NotifyRejectedInviteByRoomMsgFormatter : IMessagePackFormatter<NotifyRejectedInviteByRoomMsg>
    {
        public void Serialize(
            ref MessagePackWriter writer,
            NotifyRejectedInviteByRoomMsg value,
            MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;

            writer.WriteArrayHeader(1);
            // Throws if the resolver cannot supply a formatter for RoomRejectInviteInfo.
            FormatterResolverExtensions.GetFormatterWithVerify<global::Models.RoomRejectInviteInfo>(formatterResolver).Serialize(ref writer, value.Info, options);
        }

        public NotifyRejectedInviteByRoomMsg Deserialize(
            ref MessagePackReader reader,
            MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;

            var length = reader.ReadArrayHeader();
            // Stays null unless index 0 is present in the incoming array.
            global::Models.RoomRejectInviteInfo _Info = default(global::Models.RoomRejectInviteInfo);
            

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // The nested formatter must read exactly its own value, or the next index
                        // would be read from the wrong place.
                        _Info = FormatterResolverExtensions.GetFormatterWithVerify<global::Models.RoomRejectInviteInfo>(formatterResolver).Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.NotifyRejectedInviteByRoomMsg();
            ____result.Info = _Info;
            

            return ____result;
        }
    }
}
