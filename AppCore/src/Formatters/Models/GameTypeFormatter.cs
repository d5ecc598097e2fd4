/*
 * Serializes GameType as a bare MessagePack integer and deserializes it by casting, so member
 * numbers are what the stored data depends on.
 */
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class GameTypeFormatter : IMessagePackFormatter<global::Models.GameType>
    {
        #region IMessagePackFormatter<GameType> Members

        public void Serialize(ref MessagePackWriter writer, global::Models.GameType value, MessagePackSerializerOptions options)
        {
            writer.Write((int)value);
        }

        public global::Models.GameType Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // An integer with no named GameType member comes back unchanged instead of failing.
            return (global::Models.GameType)reader.ReadInt32();
        }

        #endregion
    }
}
