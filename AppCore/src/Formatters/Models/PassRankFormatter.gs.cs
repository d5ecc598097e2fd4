/*
 * Converts PassRank objects to and from a nine-element MessagePack array. Place and UserId come
 * first, then NickName, HeadIcon, HeadFrame, Sex and Fashion, and last ChapterIndex and
 * LevelIndex. Integers are written and read directly, while strings and the Sex enum go through
 * formatters from the options' resolver. Deserialize maps each array index to one property, so the
 * write order in Serialize is the format itself.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;

namespace AppCore.Formatters.Models
{
    /// <summary>
    /// Serializer for Models.PassRank.
    /// </summary>
    public sealed class PassRankFormatter : IMessagePackFormatter<PassRank>
    {
        public void Serialize(
            ref MessagePackWriter writer,
            PassRank value,
            MessagePackSerializerOptions options
        )
        {
            // Null is encoded as nil, which Deserialize reads back as null.
            if (value is null)
            {
                writer.WriteNil();
                return;
            }

            IFormatterResolver formatterResolver = options.Resolver;
            // Nine must equal the number of values written below, or a reader would take the next
            // item's data as missing fields.
            writer.WriteArrayHeader(9);
            writer.Write(value.Place);
            writer.Write(value.UserId);
            // The four text fields use the resolver's string formatter, which also handles null
            // values.
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.NickName, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.HeadIcon, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.HeadFrame, options);
            // Sex is encoded by the resolver's formatter for that enum, and Deserialize must use a
            // resolver with the same formatter to decode it.
            formatterResolver.GetFormatterWithVerify<global::Models.Sex>().Serialize(ref writer, value.Sex, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Fashion, options);
            writer.Write(value.ChapterIndex);
            writer.Write(value.LevelIndex);
        }

        public PassRank Deserialize(
            ref MessagePackReader reader,
            MessagePackSerializerOptions options
        )
        {
            if (reader.TryReadNil())
            {
                return default;
            }

            IFormatterResolver formatterResolver = options.Resolver;
            // length reflects the data actually received, not the nine written by Serialize.
            int length = reader.ReadArrayHeader();
            int placeValue = default(int);
            int userIdValue = default(int);
            string nickNameValue = default(string);
            string headIconValue = default(string);
            string headFrameValue = default(string);
            global::Models.Sex sexValue = default(global::Models.Sex);
            string fashionValue = default(string);
            int chapterIndexValue = default(int);
            int levelIndexValue = default(int);
            // With 7 elements, ChapterIndex and LevelIndex stay 0. Indexes beyond 8 are skipped.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // Place is read as a 32-bit integer, unlike the 64-bit first fields in
                        // other formatters here.
                        placeValue = reader.ReadInt32();
                        continue;
                    case 1:
                        userIdValue = reader.ReadInt32();
                        continue;
                    case 2:
                        nickNameValue = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 3:
                        headIconValue = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 4:
                        headFrameValue = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 5:
                        sexValue = formatterResolver.GetFormatterWithVerify<global::Models.Sex>().Deserialize(ref reader, options);
                        continue;
                    case 6:
                        fashionValue = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 7:
                        chapterIndexValue = reader.ReadInt32();
                        continue;
                    case 8:
                        levelIndexValue = reader.ReadInt32();
                        continue;
                    default:
                        reader.Skip();
                        continue;
                }
            }

            // The result is created after the loop, so every property holds either the value read
            // or its default.
            var ____result = new global::Models.PassRank();
            ____result.Place = placeValue;
            ____result.UserId = userIdValue;
            ____result.NickName = nickNameValue;
            ____result.HeadIcon = headIconValue;
            ____result.HeadFrame = headFrameValue;
            ____result.Sex = sexValue;
            ____result.Fashion = fashionValue;
            ____result.ChapterIndex = chapterIndexValue;
            ____result.LevelIndex = levelIndexValue;
            return ____result;
        }
    }
}
