/*
 * Writes a Terrain as its int value and reads it back with a plain cast. Changing the enum's
 * numbers changes the meaning of stored data.
 */
using MessagePack;
using MessagePack.Formatters;
using Models.Interface;

namespace AppCore.Formatters.Models.Interface
{
    public sealed class TerrainFormatter : IMessagePackFormatter<Terrain>
    {
        public void Serialize(ref MessagePackWriter writer, Terrain value, MessagePackSerializerOptions options) {
            writer.Write((int) value);
        }

        public Terrain Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options) {
            return (Terrain) reader.ReadInt32();
        }
    }
}
