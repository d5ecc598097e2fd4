/*
 * Serializes a Buff as a six-element MessagePack array in which slots 3 and 4 are always nil.
 * Deserializes it by reading slots 0, 1, 2 and 5. The two nil slots keep ExpiredTimestamp at index
 * 5 in both directions.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;

namespace AppCore.Formatters.Models
{
    public sealed class BuffFormatter : IMessagePackFormatter<Buff>
    {
        public void Serialize(ref MessagePackWriter writer, Buff value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            IFormatterResolver formatterResolver = options.Resolver;
            writer.WriteArrayHeader(6);
            writer.Write(value.SyncId);
            writer.Write(value.UserId);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DefineName, options);
            // Indexes 3 and 4 carry no data. They only hold positions so that the timestamp lands
            // at index 5.
            writer.WriteNil();
            writer.WriteNil();
            writer.Write(value.ExpiredTimestamp);
        }

        public Buff Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) return null;

            IFormatterResolver formatterResolver = options.Resolver;
            int num = reader.ReadArrayHeader();
            long syncId = 0L;
            int userId = 0;
            string defineName = null;
            long expiredTimestamp = 0L;
            // A three-element array leaves ExpiredTimestamp at 0.
            for (int i = 0; i < num; i++)
            {
                switch (i)
                {
                    case 0: syncId = reader.ReadInt64(); break;
                    case 1: userId = reader.ReadInt32(); break;
                    case 2: defineName = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options); break;
                    // Indexes 3 and 4 have no case of their own and fall to the default branch,
                    // which skips whatever value is there, nil or not.
                    case 5: expiredTimestamp = reader.ReadInt64(); break;
                    default: reader.Skip(); break;
                }
            }
            return new Buff { SyncId = syncId, UserId = userId, DefineName = defineName, ExpiredTimestamp = expiredTimestamp };
        }
    }
}
