/*
 * Converts GoodsLimit objects to and from a 4-element MessagePack array of SyncId, UserId,
 * DefineName and BuyTimes, in that order. The string goes through the resolver's string formatter,
 * and the numbers are written directly. Deserialize reads by position and builds the object
 * afterwards. A null GoodsLimit is written and read as nil.
 */
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class GoodsLimitFormatter : IMessagePackFormatter<global::Models.GoodsLimit>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.GoodsLimit value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var formatterResolver = options.Resolver;
            // Four values follow. This count and the case numbers in Deserialize must change
            // together.
            writer.WriteArrayHeader(4);
            writer.Write(value.SyncId);
            writer.Write(value.UserId);
            // A null DefineName is written as nil by the string formatter and comes back as null.
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DefineName, options);
            writer.Write(value.BuyTimes);
        }

        public global::Models.GoodsLimit Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            var formatterResolver = options.Resolver;
            // A 3-element array leaves BuyTimes at 0, and elements past position 3 are skipped.
            var length = reader.ReadArrayHeader();
            var __SyncId__ = default(long);
            var __UserId__ = default(int);
            var __DefineName__ = default(string);
            var __BuyTimes__ = default(int);

            for (int i = 0; i < length; i++)
            {
                var key = i;
                switch (key)
                {
                    case 0:
                        __SyncId__ = reader.ReadInt64();
                        break;
                    case 1:
                        __UserId__ = reader.ReadInt32();
                        break;
                    case 2:
                        __DefineName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 3:
                        __BuyTimes__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            // All four properties are assigned, so missing ones take their type defaults.
            var ____result = new global::Models.GoodsLimit();
            ____result.SyncId = __SyncId__;
            ____result.UserId = __UserId__;
            ____result.DefineName = __DefineName__;
            ____result.BuyTimes = __BuyTimes__;
            return ____result;
        }
    }
}
