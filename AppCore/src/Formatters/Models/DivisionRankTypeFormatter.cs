/*
 * Writes DivisionRankType values as their int number and reads them back by casting ReadInt32. Any
 * int on the wire therefore becomes a DivisionRankType, named or not.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;

namespace AppCore.Formatters.Models
{
    public sealed class DivisionRankTypeFormatter : IMessagePackFormatter<DivisionRankType>
    {
        public void Serialize(ref MessagePackWriter writer, DivisionRankType value, MessagePackSerializerOptions options)
        {
            writer.Write((int)value);
        }

        public DivisionRankType Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            return (DivisionRankType)reader.ReadInt32();
        }
    }
}
