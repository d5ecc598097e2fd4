/*
 * Stores PveLevelCollectType as the int behind each member and rebuilds it by casting the read
 * integer.
 */
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class PveLevelCollectTypeFormatter : IMessagePackFormatter<global::Models.PveLevelCollectType>
    {
        #region IMessagePackFormatter<PveLevelCollectType> Members

        public void Serialize(ref MessagePackWriter writer, global::Models.PveLevelCollectType value, MessagePackSerializerOptions options)
        {
            // Small non-negative values, such as 1, use MessagePack's one-byte integer form.
            writer.Write((int)value);
        }

        public global::Models.PveLevelCollectType Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            return (global::Models.PveLevelCollectType)reader.ReadInt32();
        }

        #endregion
    }
}
