/*
 * Stores a MissionType as its int value and restores it with ReadInt32 and a cast. The int is not
 * range-checked, so numbers outside the enum pass through unchanged.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;

namespace AppCore.Formatters.Models
{
    public sealed class MissionTypeFormatter : IMessagePackFormatter<MissionType>
    {
        public void Serialize(ref MessagePackWriter writer, MissionType value, MessagePackSerializerOptions options)
        {
            writer.Write((int)value);
        }

        public MissionType Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            return (MissionType)reader.ReadInt32();
        }
    }
}
