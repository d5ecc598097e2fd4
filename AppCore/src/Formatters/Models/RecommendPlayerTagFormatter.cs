/*
 * Serializes RecommendPlayerTag as a plain integer and deserializes it by casting, so member
 * numbers define what is stored.
 */
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class RecommendPlayerTagFormatter : IMessagePackFormatter<global::Models.RecommendPlayerTag>
    {
        #region IMessagePackFormatter<RecommendPlayerTag> Members

        public void Serialize(ref MessagePackWriter writer, global::Models.RecommendPlayerTag value, MessagePackSerializerOptions options)
        {
            writer.Write((int)value);
        }

        public global::Models.RecommendPlayerTag Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Fails on a non-integer token or one outside int range. Any other int casts through.
            return (global::Models.RecommendPlayerTag)reader.ReadInt32();
        }

        #endregion
    }
}
