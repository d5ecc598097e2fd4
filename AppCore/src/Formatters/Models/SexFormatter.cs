/*
 * Encodes the Sex enum as its int value and decodes it by casting the read integer.
 */
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class SexFormatter : IMessagePackFormatter<global::Models.Sex>
    {
        #region IMessagePackFormatter<Sex> Members

        public void Serialize(ref MessagePackWriter writer, global::Models.Sex value, MessagePackSerializerOptions options)
        {
            // The shortest integer form is used, for example one byte for 0.
            writer.Write((int)value);
        }

        public global::Models.Sex Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            return (global::Models.Sex)reader.ReadInt32();
        }

        #endregion
    }
}
