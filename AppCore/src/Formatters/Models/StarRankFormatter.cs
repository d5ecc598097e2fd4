/*
 * Converts a StarRank to an eight-element MessagePack array and back, one property per index. A
 * null object is written as nil and read back as null. Place, UserId and Star are plain integers.
 * The strings and Sex are encoded through formatters from options.Resolver. Deserialize stores
 * each known index in a local, skips elements past index 7, and builds the object at the end.
 */
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class StarRankFormatter : IMessagePackFormatter<global::Models.StarRank>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.StarRank value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            global::MessagePack.IFormatterResolver resolver = options.Resolver;
            // The header count 8 must match the writes below: Place 0, UserId 1, NickName 2,
            // HeadIcon 3, HeadFrame 4, Sex 5, Fashion 6, Star 7.
            writer.WriteArrayHeader(8);
            writer.Write(value.Place);
            writer.Write(value.UserId);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.NickName, options);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.HeadIcon, options);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.HeadFrame, options);
            // Sex goes through the resolver, so the reader must use the same resolver to decode
            // index 5.
            resolver.GetFormatterWithVerify<global::Models.Sex>().Serialize(ref writer, value.Sex, options);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Fashion, options);
            writer.Write(value.Star);
        }

        public global::Models.StarRank Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                // A nil token returns null, matching the null branch in Serialize.
                return null;
            }

            global::MessagePack.IFormatterResolver resolver = options.Resolver;
            int length = reader.ReadArrayHeader();
            int place = default;
            int userId = default;
            string nickName = default;
            string headIcon = default;
            string headFrame = default;
            global::Models.Sex sex = default;
            string fashion = default;
            int star = default;
            // Example: a six-element array leaves fashion null and star 0. A nine-element array
            // has index 8 skipped.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        place = reader.ReadInt32();
                        continue;
                    case 1:
                        userId = reader.ReadInt32();
                        continue;
                    case 2:
                        nickName = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 3:
                        headIcon = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 4:
                        headFrame = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 5:
                        sex = resolver.GetFormatterWithVerify<global::Models.Sex>().Deserialize(ref reader, options);
                        continue;
                    case 6:
                        fashion = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 7:
                        // Star is read as a 32-bit integer, and ReadInt32 throws if the stored
                        // value exceeds that range.
                        star = reader.ReadInt32();
                        continue;
                    default:
                        reader.Skip();
                        continue;
                }
            }

            // The new instance receives all locals at once after the array is fully read.
            var __result = new global::Models.StarRank();
            __result.Place = place;
            __result.UserId = userId;
            __result.NickName = nickName;
            __result.HeadIcon = headIcon;
            __result.HeadFrame = headFrame;
            __result.Sex = sex;
            __result.Fashion = fashion;
            __result.Star = star;

            return __result;
        }
    }
}
