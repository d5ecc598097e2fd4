/*
 * Encodes PlayerType as its int value and decodes it by casting the integer read from the stream.
 */
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class PlayerTypeFormatter : IMessagePackFormatter<global::Models.PlayerType>
    {
        #region IMessagePackFormatter<PlayerType> Members

        public void Serialize(ref MessagePackWriter writer, global::Models.PlayerType value, MessagePackSerializerOptions options)
        {
            writer.Write((int)value);
        }

        public global::Models.PlayerType Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Numbers with no PlayerType member are not rejected by the cast.
            return (global::Models.PlayerType)reader.ReadInt32();
        }

        #endregion
    }
}
