/*
 * Writes GameMode as its int value and restores it by casting the integer that ReadInt32 returns.
 */
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class GameModeFormatter : IMessagePackFormatter<global::Models.GameMode>
    {
        #region IMessagePackFormatter<GameMode> Members

        public void Serialize(ref MessagePackWriter writer, global::Models.GameMode value, MessagePackSerializerOptions options)
        {
            // A member numbered 2 is written in MessagePack's one-byte positive integer form.
            writer.Write((int)value);
        }

        public global::Models.GameMode Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            return (global::Models.GameMode)reader.ReadInt32();
        }

        #endregion
    }
}
