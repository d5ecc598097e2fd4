/*
 * Writes a ChapterElement as a three-element MessagePack array of SyncId, UserId and DefineName
 * and reads it back by position. Nil stands for a null element in both directions.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;

namespace AppCore.Formatters.Models
{
    public sealed class ChapterElementFormatter : IMessagePackFormatter<ChapterElement>
    {
        public void Serialize(ref MessagePackWriter writer, ChapterElement value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            IFormatterResolver formatterResolver = options.Resolver;
            writer.WriteArrayHeader(3);
            writer.Write(value.SyncId);
            writer.Write(value.UserId);
            // DefineName is written by the resolver's string formatter, so a null name is encoded
            // by that formatter and not checked here.
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DefineName, options);
        }

        public ChapterElement Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) return null;

            IFormatterResolver formatterResolver = options.Resolver;
            int num = reader.ReadArrayHeader();
            long syncId = 0L;
            int userId = 0;
            string defineName = null;
            // Only indexes 0 to 2 are read. A one-element array yields UserId 0 and a null
            // DefineName, and any later elements are skipped.
            for (int i = 0; i < num; i++)
            {
                switch (i)
                {
                    case 0: syncId = reader.ReadInt64(); break;
                    case 1: userId = reader.ReadInt32(); break;
                    case 2: defineName = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options); break;
                    default: reader.Skip(); break;
                }
            }
            return new ChapterElement { SyncId = syncId, UserId = userId, DefineName = defineName };
        }
    }
}
