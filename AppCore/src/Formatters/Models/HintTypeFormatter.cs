/*
 * Encodes HintType as its numeric value and turns the read int back into the enum with a cast.
 */
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class HintTypeFormatter : IMessagePackFormatter<global::Models.HintType>
    {
        #region IMessagePackFormatter<HintType> Members

        public void Serialize(ref MessagePackWriter writer, global::Models.HintType value, MessagePackSerializerOptions options)
        {
            writer.Write((int)value);
        }

        public global::Models.HintType Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // There is no validation, so unknown numbers survive the round trip as unnamed values.
            return (global::Models.HintType)reader.ReadInt32();
        }

        #endregion
    }
}
