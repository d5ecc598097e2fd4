/*
 * Converts DropType to its int value for writing and casts the read int back, so member numbers
 * define the wire form.
 */
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class DropTypeFormatter : IMessagePackFormatter<global::Models.DropType>
    {
        #region IMessagePackFormatter<DropType> Members

        public void Serialize(ref MessagePackWriter writer, global::Models.DropType value, MessagePackSerializerOptions options)
        {
            writer.Write((int)value);
        }

        public global::Models.DropType Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // An unknown number is returned as an unnamed DropType value rather than an error.
            return (global::Models.DropType)reader.ReadInt32();
        }

        #endregion
    }
}
