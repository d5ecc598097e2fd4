/*
 * Stores ChapterCoverState as the integer behind each member and rebuilds it with a cast, so
 * changing member numbers changes the stored data.
 */
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class ChapterCoverStateFormatter : IMessagePackFormatter<global::Models.ChapterCoverState>
    {
        #region IMessagePackFormatter<ChapterCoverState> Members

        public void Serialize(ref MessagePackWriter writer, global::Models.ChapterCoverState value, MessagePackSerializerOptions options)
        {
            // Small values use MessagePack's compact integer form; for example, 0 is written as
            // one byte.
            writer.Write((int)value);
        }

        public global::Models.ChapterCoverState Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            return (global::Models.ChapterCoverState)reader.ReadInt32();
        }

        #endregion
    }
}
