/*
 * Writes PropsModeOption as its numeric value and reads it back with a cast, tying the wire format
 * to member numbers, not names.
 */
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class PropsModeOptionFormatter : IMessagePackFormatter<global::Models.PropsModeOption>
    {
        #region IMessagePackFormatter<PropsModeOption> Members

        public void Serialize(ref MessagePackWriter writer, global::Models.PropsModeOption value, MessagePackSerializerOptions options)
        {
            writer.Write((int)value);
        }

        public global::Models.PropsModeOption Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // An integer outside the defined members still comes back, as an unnamed value.
            return (global::Models.PropsModeOption)reader.ReadInt32();
        }

        #endregion
    }
}
