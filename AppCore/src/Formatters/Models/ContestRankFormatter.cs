/*
 * Converts a ContestRank to and from a nine-element MessagePack array: place, user id, three
 * display strings, sex, a fashion string, score and award, each identified only by index. The
 * profile fields sit at indexes 2 to 5, after Place and UserId, so they are one position later
 * than the same fields in the chat contact encoding. Serialize and Deserialize share one fixed
 * order, and non-integer members use the formatters supplied by the options' resolver. A null rank
 * is encoded as nil.
 */
using System.Buffers;
using Common;
using MessagePack;
using MessagePack.Formatters;
using MessagePack.Resolvers;
using Models;

namespace AppCore.Formatters.Models
{
    public sealed class ContestRankFormatter : IMessagePackFormatter<global::Models.ContestRank>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.ContestRank value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }
            
            var resolver = options.Resolver;
            // Nine must match the nine writes below. If the header declares more or fewer elements
            // than are written, everything after this object is read from the wrong position.
            writer.WriteArrayHeader(9);
            
            writer.Write(value.Place);
            writer.Write(value.UserId);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.NickName, options);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.HeadIcon, options);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.HeadFrame, options);
            resolver.GetFormatterWithVerify<global::Models.Sex>().Serialize(ref writer, value.Sex, options);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Fashion, options);
            // Score is a plain int at index 7, between the Fashion and Award strings.
            writer.Write(value.Score);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Award, options);
        }
        
        public global::Models.ContestRank Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }
            
            var resolver = options.Resolver;
            // Elements are consumed strictly in order, so the index i alone decides which field
            // the next value fills.
            var _length = reader.ReadArrayHeader();
            var place = 0;
            var userId = 0;
            string nickName = null;
            string headIcon = null;
            string headFrame = null;
            var sex = default(global::Models.Sex);
            string fashion = null;
            var score = 0;
            string award = null;
            for (var i = 0; i < _length; i++)
            {
                switch (i)
                {
                case 0:
                    place = reader.ReadInt32();
                    break;
                case 1:
                    userId = reader.ReadInt32();
                    break;
                case 2:
                    nickName = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                    break;
                case 3:
                    headIcon = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                    break;
                case 4:
                    headFrame = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                    break;
                case 5:
                    sex = resolver.GetFormatterWithVerify<global::Models.Sex>().Deserialize(ref reader, options);
                    break;
                case 6:
                    fashion = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                    break;
                case 7:
                    // ReadInt32 throws if this element is not an integer within int range, which
                    // is what happens when the writer's order and these cases drift apart.
                    score = reader.ReadInt32();
                    break;
                case 8:
                    award = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                    break;
                default:
                    // A tenth or later element is skipped as a whole, including any nested array
                    // or map.
                    reader.Skip();
                    break;
                }
            }
            
            return new global::Models.ContestRank
            {
                Place = place,
                UserId = userId,
                NickName = nickName,
                HeadIcon = headIcon,
                HeadFrame = headFrame,
                Sex = sex,
                Fashion = fashion,
                Score = score,
                Award = award,
            };
        }
    }
}
