/*
 * Converts PersonalLineGridRace objects to and from a four-element MessagePack array of SyncId,
 * UserId, DefineName and Duration. Only DefineName uses a resolver-supplied formatter, and the
 * other fields are written and read as integers. Deserialize matches elements by index, so the
 * order in Serialize must not change on one side only.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;

namespace AppCore.Formatters.Models
{
    /// <summary>
    /// Serializer for Models.PersonalLineGridRace.
    /// </summary>
    public sealed class PersonalLineGridRaceFormatter : IMessagePackFormatter<PersonalLineGridRace>
    {
        public void Serialize(
            ref MessagePackWriter writer,
            PersonalLineGridRace value,
            MessagePackSerializerOptions options
        )
        {
            // Null becomes a single nil, and Deserialize returns null when it reads nil.
            if (value is null)
            {
                writer.WriteNil();
                return;
            }

            IFormatterResolver formatterResolver = options.Resolver;
            // The header count must match the four writes below.
            writer.WriteArrayHeader(4);
            writer.Write(value.SyncId);
            writer.Write(value.UserId);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DefineName, options);
            writer.Write(value.Duration);
        }

        public PersonalLineGridRace Deserialize(
            ref MessagePackReader reader,
            MessagePackSerializerOptions options
        )
        {
            if (reader.TryReadNil())
            {
                return default;
            }

            IFormatterResolver formatterResolver = options.Resolver;
            int length = reader.ReadArrayHeader();
            long syncIdValue = default(long);
            int userIdValue = default(int);
            string defineNameValue = default(string);
            int durationValue = default(int);
            // A two-element array sets only SyncId and UserId, leaving DefineName null and
            // Duration 0.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        syncIdValue = reader.ReadInt64();
                        continue;
                    case 1:
                        userIdValue = reader.ReadInt32();
                        continue;
                    case 2:
                        defineNameValue = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 3:
                        durationValue = reader.ReadInt32();
                        continue;
                    default:
                        // Extra elements past index 3 are skipped so the reader ends after this
                        // array.
                        reader.Skip();
                        continue;
                }
            }

            // Fields are applied only after the whole array has been read.
            var ____result = new global::Models.PersonalLineGridRace();
            ____result.SyncId = syncIdValue;
            ____result.UserId = userIdValue;
            ____result.DefineName = defineNameValue;
            ____result.Duration = durationValue;
            return ____result;
        }
    }
}
