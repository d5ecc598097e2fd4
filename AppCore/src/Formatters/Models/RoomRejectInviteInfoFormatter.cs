/*
 * Converts a RoomRejectInviteInfo to a three-element MessagePack array and back. A null object is
 * written as nil, and nil reads back as null. Otherwise Deserialize fills locals by array index,
 * skips any index past 2, and builds the object after the loop.
 */
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class RoomRejectInviteInfoFormatter : IMessagePackFormatter<global::Models.RoomRejectInviteInfo>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.RoomRejectInviteInfo value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            global::MessagePack.IFormatterResolver resolver = options.Resolver;
            // The count 3 matches the three writes: UserId 0, NickName 1, RoomId 2. Changing the
            // field count means updating this number and the reader's cases together.
            writer.WriteArrayHeader(3);
            writer.Write(value.UserId);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.NickName, options);
            writer.Write(value.RoomId);
        }

        public global::Models.RoomRejectInviteInfo Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            global::MessagePack.IFormatterResolver resolver = options.Resolver;
            int length = reader.ReadArrayHeader();
            int userId = default;
            string nickName = default;
            long roomId = default;
            // Example: a two-element array sets userId and nickName and leaves roomId 0. A
            // five-element array has indexes 3 and 4 skipped.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        userId = reader.ReadInt32();
                        continue;
                    case 1:
                        nickName = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 2:
                        // RoomId is a long on both sides, so it uses ReadInt64 to match the
                        // writer's 64-bit overload.
                        roomId = reader.ReadInt64();
                        continue;
                    default:
                        reader.Skip();
                        continue;
                }
            }

            var __result = new global::Models.RoomRejectInviteInfo();
            __result.UserId = userId;
            __result.NickName = nickName;
            __result.RoomId = roomId;

            return __result;
        }
    }
}
