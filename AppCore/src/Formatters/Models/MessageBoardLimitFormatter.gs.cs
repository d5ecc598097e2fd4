/*
 * Converts MessageBoardLimit objects to and from a five-element MessagePack array holding SyncId,
 * UserId, TargetId, SentTimes and LikeCount, in that order. Every field is an integer that is
 * written directly and read back with the matching reader method. The write order in Serialize and
 * the case numbers in Deserialize must stay in step.
 */
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    /// <summary>
    /// Serializer for Models.MessageBoardLimit.
    /// </summary>
    public sealed class MessageBoardLimitFormatter : IMessagePackFormatter<global::Models.MessageBoardLimit>
    {
        public void Serialize(
            ref MessagePackWriter writer,
            global::Models.MessageBoardLimit value,
            MessagePackSerializerOptions options
        )
        {
            // Null is written as nil, and Deserialize returns null when it reads nil.
            if (value is null)
            {
                writer.WriteNil();
                return;
            }

            IFormatterResolver formatterResolver = options.Resolver;
            // Five matches the five writes that follow, and the reader relies on this count to
            // find the end of the item.
            writer.WriteArrayHeader(5);
            writer.Write(value.SyncId);
            writer.Write(value.UserId);
            writer.Write(value.TargetId);
            writer.Write(value.SentTimes);
            writer.Write(value.LikeCount);
        }

        public global::Models.MessageBoardLimit Deserialize(
            ref MessagePackReader reader,
            MessagePackSerializerOptions options
        )
        {
            if (reader.TryReadNil())
            {
                return default;
            }

            IFormatterResolver formatterResolver = options.Resolver;
            int length = reader.ReadArrayHeader();
            long syncIdValue = default(long);
            int userIdValue = default(int);
            int targetIdValue = default(int);
            int sentTimesValue = default(int);
            int likeCountValue = default(int);
            // With a shorter array, for example 3 elements, SentTimes and LikeCount stay 0.
            // Elements after index 4 fall to the default branch and are skipped.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // SyncId is the only 64-bit field, so only index 0 is read with ReadInt64.
                        // The other four fields are read as 32-bit values.
                        syncIdValue = reader.ReadInt64();
                        continue;
                    case 1:
                        userIdValue = reader.ReadInt32();
                        continue;
                    case 2:
                        targetIdValue = reader.ReadInt32();
                        continue;
                    case 3:
                        sentTimesValue = reader.ReadInt32();
                        continue;
                    case 4:
                        likeCountValue = reader.ReadInt32();
                        continue;
                    default:
                        reader.Skip();
                        continue;
                }
            }

            // The object is filled only after the whole array has been consumed, so a read that
            // fails partway creates no result.
            var ____result = new global::Models.MessageBoardLimit();
            ____result.SyncId = syncIdValue;
            ____result.UserId = userIdValue;
            ____result.TargetId = targetIdValue;
            ____result.SentTimes = sentTimesValue;
            ____result.LikeCount = likeCountValue;
            return ____result;
        }
    }
}
