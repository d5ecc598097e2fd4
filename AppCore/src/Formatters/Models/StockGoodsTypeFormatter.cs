/*
 * Writes StockGoodsType values as their int number and restores them by casting the ReadInt32
 * result. Values outside the named members come through unchanged.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;

namespace AppCore.Formatters.Models
{
    public sealed class StockGoodsTypeFormatter : IMessagePackFormatter<StockGoodsType>
    {
        public void Serialize(ref MessagePackWriter writer, StockGoodsType value, MessagePackSerializerOptions options)
        {
            writer.Write((int)value);
        }

        public StockGoodsType Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            return (StockGoodsType)reader.ReadInt32();
        }
    }
}
