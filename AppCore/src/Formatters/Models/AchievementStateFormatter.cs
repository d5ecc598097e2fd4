/*
 * Encodes AchievementState as its int value and decodes it by casting the read int, keeping member
 * numbers, not names, on the wire.
 */
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class AchievementStateFormatter : IMessagePackFormatter<global::Models.AchievementState>
    {
        #region IMessagePackFormatter<AchievementState> Members

        public void Serialize(ref MessagePackWriter writer, global::Models.AchievementState value, MessagePackSerializerOptions options)
        {
            writer.Write((int)value);
        }

        public global::Models.AchievementState Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Fails if the next token is not an integer that fits in int. An unmatched number
            // still casts.
            return (global::Models.AchievementState)reader.ReadInt32();
        }

        #endregion
    }
}
