/*
 * Encodes a ContestType as a plain int and decodes it with ReadInt32 and a cast. No check is made
 * that the number is a named ContestType value.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;

namespace AppCore.Formatters.Models
{
    public sealed class ContestTypeFormatter : IMessagePackFormatter<ContestType>
    {
        public void Serialize(ref MessagePackWriter writer, ContestType value, MessagePackSerializerOptions options)
        {
            writer.Write((int)value);
        }

        public ContestType Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            return (ContestType)reader.ReadInt32();
        }
    }
}
