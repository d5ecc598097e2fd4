/*
 * Round-trips BoxState through MessagePack as a bare integer: its int value on write, and a cast
 * from ReadInt32 on read.
 */
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class BoxStateFormatter : IMessagePackFormatter<global::Models.BoxState>
    {
        #region IMessagePackFormatter<BoxState> Members

        public void Serialize(ref MessagePackWriter writer, global::Models.BoxState value, MessagePackSerializerOptions options)
        {
            writer.Write((int)value);
        }

        public global::Models.BoxState Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // There is no range check, so a number outside the declared members comes back as that
            // raw value.
            return (global::Models.BoxState)reader.ReadInt32();
        }

        #endregion
    }
}
