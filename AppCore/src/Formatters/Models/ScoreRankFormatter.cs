/*
 * Serializes a ScoreRank as a nine-element MessagePack array and deserializes it by position. Null
 * becomes nil and nil becomes null. Integers and the float WinRate go straight through the writer
 * and reader. The string fields and Sex are encoded by formatters obtained from options.Resolver.
 * Deserialize reads into locals for indexes 0 to 8, skips anything beyond, and copies them to a
 * new ScoreRank once the array is consumed.
 */
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class ScoreRankFormatter : IMessagePackFormatter<global::Models.ScoreRank>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.ScoreRank value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            global::MessagePack.IFormatterResolver resolver = options.Resolver;
            // The write order fixes the indexes: Place 0, UserId 1, NickName 2, HeadIcon 3,
            // HeadFrame 4, Sex 5, Fashion 6, Score 7, WinRate 8.
            writer.WriteArrayHeader(9);
            writer.Write(value.Place);
            writer.Write(value.UserId);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.NickName, options);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.HeadIcon, options);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.HeadFrame, options);
            // Sex is handed to the resolver rather than written as a raw integer, so its wire form
            // follows whichever formatter the resolver returns for that type.
            resolver.GetFormatterWithVerify<global::Models.Sex>().Serialize(ref writer, value.Sex, options);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Fashion, options);
            writer.Write(value.Score);
            // WinRate is a float, so the writer's float overload emits a 32-bit float, which is
            // read back with ReadSingle at index 8.
            writer.Write(value.WinRate);
        }

        public global::Models.ScoreRank Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                // Nil stands for a null ScoreRank, mirroring the WriteNil branch in Serialize.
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
            int score = default;
            float winRate = default;
            // Example: a seven-element array stops after fashion and leaves score and winRate at
            // 0. A ten-element array has index 9 skipped.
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
                        score = reader.ReadInt32();
                        continue;
                    case 8:
                        winRate = reader.ReadSingle();
                        continue;
                    default:
                        reader.Skip();
                        continue;
                }
            }

            // Values are assigned only after the loop, so an exception while reading any element
            // leaves no partly filled object.
            var __result = new global::Models.ScoreRank();
            __result.Place = place;
            __result.UserId = userId;
            __result.NickName = nickName;
            __result.HeadIcon = headIcon;
            __result.HeadFrame = headFrame;
            __result.Sex = sex;
            __result.Fashion = fashion;
            __result.Score = score;
            __result.WinRate = winRate;

            return __result;
        }
    }
}
