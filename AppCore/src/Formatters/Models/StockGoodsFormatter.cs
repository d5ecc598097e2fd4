/*
 * Converts a StockGoods record to a five-element MessagePack array and back. Null is written as
 * nil, and nil is read as null. SyncId and SelloutTimestamp are 64-bit, UserId and Quantity are
 * 32-bit, and DefineName goes through the resolver's string formatter. Deserialize reads the known
 * indexes into locals, skips extras, and builds the object after the loop.
 */
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class StockGoodsFormatter : IMessagePackFormatter<global::Models.StockGoods>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.StockGoods value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            global::MessagePack.IFormatterResolver resolver = options.Resolver;
            // Indexes follow the write order: SyncId 0, UserId 1, DefineName 2, Quantity 3,
            // SelloutTimestamp 4.
            writer.WriteArrayHeader(5);
            writer.Write(value.SyncId);
            writer.Write(value.UserId);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DefineName, options);
            writer.Write(value.Quantity);
            writer.Write(value.SelloutTimestamp);
        }

        public global::Models.StockGoods Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            global::MessagePack.IFormatterResolver resolver = options.Resolver;
            int length = reader.ReadArrayHeader();
            long syncId = default;
            int userId = default;
            string defineName = default;
            int quantity = default;
            long selloutTimestamp = default;
            // Example: a three-element array leaves quantity and selloutTimestamp at 0. A
            // six-element array has index 5 skipped.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // Reading this slot with ReadInt64 keeps large SyncId values that would
                        // overflow ReadInt32.
                        syncId = reader.ReadInt64();
                        continue;
                    case 1:
                        userId = reader.ReadInt32();
                        continue;
                    case 2:
                        defineName = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 3:
                        quantity = reader.ReadInt32();
                        continue;
                    case 4:
                        selloutTimestamp = reader.ReadInt64();
                        continue;
                    default:
                        reader.Skip();
                        continue;
                }
            }

            var __result = new global::Models.StockGoods();
            __result.SyncId = syncId;
            __result.UserId = userId;
            __result.DefineName = defineName;
            __result.Quantity = quantity;
            __result.SelloutTimestamp = selloutTimestamp;

            return __result;
        }
    }
}
