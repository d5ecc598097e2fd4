/*
 * Writes a RoomInviteInfo as a six-element MessagePack array and reads it back by position. A null
 * object maps to MessagePack nil, and nil maps back to null. Integer and long properties use the
 * writer's own overloads, and the two strings go through the resolver's string formatter.
 * Deserialize collects values into locals while walking the array, skips unknown trailing
 * elements, and assigns everything to a new instance at the end.
 */
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class RoomInviteInfoFormatter : IMessagePackFormatter<global::Models.RoomInviteInfo>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.RoomInviteInfo value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            global::MessagePack.IFormatterResolver resolver = options.Resolver;
            // Index layout: UserId 0, NickName 1, RoomId 2, MapName 3, Union 4, Index 5. It must
            // match the switch cases in Deserialize.
            writer.WriteArrayHeader(6);
            writer.Write(value.UserId);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.NickName, options);
            writer.Write(value.RoomId);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.MapName, options);
            writer.Write(value.Union);
            writer.Write(value.Index);
        }

        public global::Models.RoomInviteInfo Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil token stands for a null reference, matching the WriteNil branch in Serialize.
            if (reader.TryReadNil())
            {
                return null;
            }

            global::MessagePack.IFormatterResolver resolver = options.Resolver;
            int length = reader.ReadArrayHeader();
            int userId = default;
            string nickName = default;
            long roomId = default;
            string mapName = default;
            int union = default;
            int index = default;
            // Example: a three-element array sets userId, nickName and roomId, and leaves mapName
            // null and union and index 0.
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
                        // RoomId is read as a 64-bit value, while UserId, Union and Index are
                        // 32-bit. Reading RoomId with ReadInt32 would throw once the value exceeds
                        // the int range.
                        roomId = reader.ReadInt64();
                        continue;
                    case 3:
                        mapName = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 4:
                        union = reader.ReadInt32();
                        continue;
                    case 5:
                        index = reader.ReadInt32();
                        continue;
                    default:
                        reader.Skip();
                        continue;
                }
            }

            var __result = new global::Models.RoomInviteInfo();
            __result.UserId = userId;
            __result.NickName = nickName;
            __result.RoomId = roomId;
            __result.MapName = mapName;
            __result.Union = union;
            __result.Index = index;

            return __result;
        }
    }
}
