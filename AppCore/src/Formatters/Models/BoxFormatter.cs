/*
 * Writes a Box as a six-element MessagePack array and reads it back by position: SyncId, UserId,
 * Id, DefineName, State and UnlockTimestamp. The string and BoxState elements go through
 * formatters taken from the options' resolver. The numbers are written directly.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;

namespace AppCore.Formatters.Models
{
    public sealed class BoxFormatter : IMessagePackFormatter<Box>
    {
        public void Serialize(ref MessagePackWriter writer, Box value, MessagePackSerializerOptions options)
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
            // Write picks the smallest MessagePack integer form for this long, so a small Id takes
            // few bytes. ReadInt64 at index 2 accepts any integer form.
            writer.Write(value.Id);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DefineName, options);
            formatterResolver.GetFormatterWithVerify<BoxState>().Serialize(ref writer, value.State, options);
            writer.Write(value.UnlockTimestamp);
        }

        public Box Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) return null;

            IFormatterResolver formatterResolver = options.Resolver;
            int num = reader.ReadArrayHeader();
            long syncId = 0L;
            int userId = 0;
            long id = 0L;
            string defineName = null;
            BoxState state = (BoxState)0;
            long unlockTimestamp = 0L;
            // Each element is assigned by its index. A four-element array leaves State at
            // (BoxState)0 and UnlockTimestamp at 0, and elements beyond index 5 are skipped.
            for (int i = 0; i < num; i++)
            {
                switch (i)
                {
                    case 0: syncId = reader.ReadInt64(); break;
                    case 1: userId = reader.ReadInt32(); break;
                    case 2: id = reader.ReadInt64(); break;
                    case 3: defineName = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options); break;
                    case 4: state = formatterResolver.GetFormatterWithVerify<BoxState>().Deserialize(ref reader, options); break;
                    case 5: unlockTimestamp = reader.ReadInt64(); break;
                    default: reader.Skip(); break;
                }
            }
            return new Box { SyncId = syncId, UserId = userId, Id = id, DefineName = defineName, State = state, UnlockTimestamp = unlockTimestamp };
        }
    }
}
