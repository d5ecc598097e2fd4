/*
 * Stores a LineCellConnectMethod as its int value and casts the int back on read. Renumbering the
 * enum members changes how existing data decodes.
 */
using MessagePack;
using MessagePack.Formatters;
using Models.Interface;

namespace AppCore.Formatters.Models.Interface
{
    public sealed class LineCellConnectMethodFormatter : IMessagePackFormatter<LineCellConnectMethod>
    {
        public void Serialize(ref MessagePackWriter writer, LineCellConnectMethod value, MessagePackSerializerOptions options) {
            writer.Write((int) value);
        }

        public LineCellConnectMethod Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options) {
            // No range check is done, so undefined numbers come back as unnamed enum values.
            return (LineCellConnectMethod)reader.ReadInt32();
        }
    }
}
