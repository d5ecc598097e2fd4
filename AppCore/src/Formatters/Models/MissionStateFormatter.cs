/*
 * Round-trips MissionState as a single MessagePack integer: its numeric value on write, and a cast
 * on read.
 */
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class MissionStateFormatter : IMessagePackFormatter<global::Models.MissionState>
    {
        #region IMessagePackFormatter<MissionState> Members

        public void Serialize(ref MessagePackWriter writer, global::Models.MissionState value, MessagePackSerializerOptions options)
        {
            // The writer uses the smallest integer encoding, so a value of 4 takes one byte.
            writer.Write((int)value);
        }

        public global::Models.MissionState Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            return (global::Models.MissionState)reader.ReadInt32();
        }

        #endregion
    }
}
