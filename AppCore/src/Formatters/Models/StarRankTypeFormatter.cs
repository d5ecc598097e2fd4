/*
 * Encodes a StarRankType as its int value and decodes it by casting ReadInt32. Any int, named in
 * the enum or not, is accepted.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;

namespace AppCore.Formatters.Models
{
    public sealed class StarRankTypeFormatter : IMessagePackFormatter<StarRankType>
    {
        public void Serialize(ref MessagePackWriter writer, StarRankType value, MessagePackSerializerOptions options)
        {
            writer.Write((int)value);
        }

        public StarRankType Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            return (StarRankType)reader.ReadInt32();
        }
    }
}
