/*
 * Serializes a PropsPackageType as its int value and deserializes it by casting ReadInt32. Numbers
 * the enum does not name pass through unchecked.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;

namespace AppCore.Formatters.Models
{
    public sealed class PropsPackageTypeFormatter : IMessagePackFormatter<PropsPackageType>
    {
        public void Serialize(ref MessagePackWriter writer, PropsPackageType value, MessagePackSerializerOptions options)
        {
            writer.Write((int)value);
        }

        public PropsPackageType Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            return (PropsPackageType)reader.ReadInt32();
        }
    }
}
