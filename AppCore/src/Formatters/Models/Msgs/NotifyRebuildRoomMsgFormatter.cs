/*
 * Serializes a NotifyRebuildRoomMsg as a one-entry MessagePack array whose sole entry is its Room,
 * and deserializes it back. The Room itself is written and read by the formatter taken from
 * options.Resolver, so this class only adds the outer array.
 */
using System;
using MessagePack;
using MessagePack.Formatters;
using Models;
using Models.Msgs;
using System.Buffers;
using AppCore.Formatters.Models;
namespace AppCore.Formatters.Models.Msgs
{
    public sealed class NotifyRebuildRoomMsgFormatter : IMessagePackFormatter<global::Models.Msgs.NotifyRebuildRoomMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.NotifyRebuildRoomMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // Expects a non-null value, since value.Room is read directly.
            formatterResolver.GetFormatterWithVerify<global::Models.Room>().Serialize(ref writer, value.Room, options);
        }

        public global::Models.Msgs.NotifyRebuildRoomMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil header throws rather than producing a null message.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            IFormatterResolver formatterResolver = options.Resolver;
            int num = reader.ReadArrayHeader();
            global::Models.Room room = default(global::Models.Room);
            // Index 0 is read through the Room formatter; any further entries are skipped, and
            // with an empty array Room keeps its default.
            for (int i = 0; i < num; i++)
            {
                int num2 = i;
                switch (num2)
                {
                    case 0:
                        room = formatterResolver.GetFormatterWithVerify<global::Models.Room>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            return new global::Models.Msgs.NotifyRebuildRoomMsg
            {
                Room = room
            };
        }
    }
}
