/*
 * Converts LikeLimit to and from a three-element MessagePack array holding SyncId as a 64-bit
 * integer, then UserId and TargetId as 32-bit integers, in that order. A null LikeLimit is written
 * as nil, and nil reads back as null.
 */
using Models;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class LikeLimitFormatter : IMessagePackFormatter<global::Models.LikeLimit>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.LikeLimit value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var formatterResolver = options.Resolver;
            // The index order must match the case numbers in Deserialize. A new member goes after
            // TargetId at index 3, with the header count raised to match.
            writer.WriteArrayHeader(3);
            writer.Write(value.SyncId);
            writer.Write(value.UserId);
            writer.Write(value.TargetId);
        }

        public global::Models.LikeLimit Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __SyncId__ = default(long);
            var __UserId__ = default(int);
            var __TargetId__ = default(int);

            // A two-element array leaves TargetId at 0, and elements beyond index 2 are skipped.
            for (int i = 0; i < length; i++)
            {
                var key = i;
                switch (key)
                {
                    case 0:
                        __SyncId__ = reader.ReadInt64();
                        break;
                    case 1:
                        __UserId__ = reader.ReadInt32();
                        break;
                    case 2:
                        __TargetId__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            // The result is built only after the loop, so each member holds either the value read
            // or its default.
            var ____result = new global::Models.LikeLimit();
            ____result.SyncId = __SyncId__;
            ____result.UserId = __UserId__;
            ____result.TargetId = __TargetId__;
            return ____result;
        }
    }
}
