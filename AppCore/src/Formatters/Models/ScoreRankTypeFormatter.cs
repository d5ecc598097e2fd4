/*
 * Writes a ScoreRankType as an int and reads it back with ReadInt32 and a cast. No check limits
 * the value to the named enum members.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;

namespace AppCore.Formatters.Models
{
    public sealed class ScoreRankTypeFormatter : IMessagePackFormatter<ScoreRankType>
    {
        public void Serialize(ref MessagePackWriter writer, ScoreRankType value, MessagePackSerializerOptions options)
        {
            writer.Write((int)value);
        }

        public ScoreRankType Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            return (ScoreRankType)reader.ReadInt32();
        }
    }
}
