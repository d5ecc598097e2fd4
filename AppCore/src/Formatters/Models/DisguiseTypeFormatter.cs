/*
 * Maps DisguiseType to and from a MessagePack integer using its numeric value and a cast, so
 * member numbers are what gets stored.
 */
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class DisguiseTypeFormatter : IMessagePackFormatter<global::Models.DisguiseType>
    {
        #region IMessagePackFormatter<DisguiseType> Members

        public void Serialize(ref MessagePackWriter writer, global::Models.DisguiseType value, MessagePackSerializerOptions options)
        {
            // Compact integer encoding applies, so a member worth 5 is stored in one byte.
            writer.Write((int)value);
        }

        public global::Models.DisguiseType Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            return (global::Models.DisguiseType)reader.ReadInt32();
        }

        #endregion
    }
}
