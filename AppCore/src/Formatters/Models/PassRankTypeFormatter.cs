/*
 * Writes a PassRankType as an int and reads it back by casting the result of ReadInt32. No check
 * is made against the enum's named values.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;

namespace AppCore.Formatters.Models
{
    public sealed class PassRankTypeFormatter : IMessagePackFormatter<PassRankType>
    {
        public void Serialize(ref MessagePackWriter writer, PassRankType value, MessagePackSerializerOptions options)
        {
            writer.Write((int)value);
        }

        public PassRankType Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            return (PassRankType)reader.ReadInt32();
        }
    }
}
