/*
 * Converts ReplayRecordType to its int value for writing and casts the decoded int back on
 * reading.
 */
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class ReplayRecordTypeFormatter : IMessagePackFormatter<global::Models.ReplayRecordType>
    {
        #region IMessagePackFormatter<ReplayRecordType> Members

        public void Serialize(ref MessagePackWriter writer, global::Models.ReplayRecordType value, MessagePackSerializerOptions options)
        {
            writer.Write((int)value);
        }

        public global::Models.ReplayRecordType Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // An unknown number yields an unnamed ReplayRecordType rather than an error, and the
            // caller receives it as it is.
            return (global::Models.ReplayRecordType)reader.ReadInt32();
        }

        #endregion
    }
}
