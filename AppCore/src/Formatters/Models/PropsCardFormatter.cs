/*
 * Converts PropsCard objects to and from a five-element MessagePack array. Serialize writes the
 * members at fixed positions and Deserialize reads them back by position, so both must keep the
 * same index order. Null is written as nil and read back as null, and only the string member goes
 * through a formatter from the resolver.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;

namespace AppCore.Formatters.Models
{
    public sealed class PropsCardFormatter : IMessagePackFormatter<PropsCard>
    {
        public void Serialize(ref MessagePackWriter writer, PropsCard value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;

            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            // Five elements follow: SyncId, UserId, DefineName, Level and FragmentCount at indices
            // 0 to 4. The count must change together with the writes below.
            writer.WriteArrayHeader(5);
            writer.Write(value.SyncId);
            writer.Write(value.UserId);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DefineName, options);
            writer.Write(value.Level);
            writer.Write(value.FragmentCount);
        }

        public PropsCard Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            if (reader.TryReadNil())
            {
                return null;
            }

            // A shorter array leaves the remaining locals at their defaults; for example, a
            // three-element array yields a Level and FragmentCount of 0.
            var length = reader.ReadArrayHeader();
            var syncId = default(long);
            var userId = default(int);
            var defineName = default(string);
            var level = default(int);
            var fragmentCount = default(int);

            for (var i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        syncId = reader.ReadInt64();
                        break;
                    case 1:
                        userId = reader.ReadInt32();
                        break;
                    case 2:
                        defineName = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 3:
                        level = reader.ReadInt32();
                        break;
                    case 4:
                        fragmentCount = reader.ReadInt32();
                        break;
                    // Indices above 4 are skipped one whole element at a time, so arrays written
                    // with more elements still read.
                    default:
                        reader.Skip();
                        break;
                }
            }

            var result = new PropsCard();
            result.SyncId = syncId;
            result.UserId = userId;
            result.DefineName = defineName;
            result.Level = level;
            result.FragmentCount = fragmentCount;
            return result;
        }
    }
}
