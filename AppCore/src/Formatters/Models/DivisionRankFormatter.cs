/*
 * Converts a DivisionRank to and from a nine-element MessagePack array that is identified only by
 * position. The first seven elements follow the same order as the contest ranking: place, user id,
 * nickname, icon, frame, sex and fashion. Two more elements follow: division experience as an int
 * and win rate as a float. Serialize and Deserialize must agree on this order. Strings and Sex go
 * through the resolver's formatters, and a null rank is written and read as nil.
 */
using System.Buffers;
using Common;
using MessagePack;
using MessagePack.Formatters;
using MessagePack.Resolvers;
using Models;

namespace AppCore.Formatters.Models
{
    public sealed class DivisionRankFormatter : IMessagePackFormatter<global::Models.DivisionRank>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.DivisionRank value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }
            
            var resolver = options.Resolver;
            // The header count of nine must match the nine writes below and the highest case
            // index, 8, in Deserialize.
            writer.WriteArrayHeader(9);
            
            writer.Write(value.Place);
            writer.Write(value.UserId);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.NickName, options);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.HeadIcon, options);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.HeadFrame, options);
            // Sex is handed to the resolver's formatter rather than written directly, so its
            // encoding depends on the formatter registered for the enum.
            resolver.GetFormatterWithVerify<global::Models.Sex>().Serialize(ref writer, value.Sex, options);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Fashion, options);
            // DivisionExp and WinRate close the array at indexes 7 and 8. WinRate is a float, so
            // Write emits a 32-bit MessagePack float.
            writer.Write(value.DivisionExp);
            writer.Write(value.WinRate);
        }
        
        public global::Models.DivisionRank Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }
            
            var resolver = options.Resolver;
            // If the array is shorter than nine elements, unread fields keep the defaults below;
            // for example, a length of 8 leaves WinRate at 0.
            var _length = reader.ReadArrayHeader();
            var place = 0;
            var userId = 0;
            string nickName = null;
            string headIcon = null;
            string headFrame = null;
            var sex = default(global::Models.Sex);
            string fashion = null;
            var divisionExp = 0;
            // The 0f literal types the local as float, matching WinRate and the result of
            // ReadSingle.
            var winRate = 0f;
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
                    divisionExp = reader.ReadInt32();
                    break;
                case 8:
                    winRate = reader.ReadSingle();
                    break;
                default:
                    reader.Skip();
                    // Any element past index 8 is skipped without being stored.
                    break;
                }
            }
            
            return new global::Models.DivisionRank
            {
                Place = place,
                UserId = userId,
                NickName = nickName,
                HeadIcon = headIcon,
                HeadFrame = headFrame,
                Sex = sex,
                Fashion = fashion,
                DivisionExp = divisionExp,
                WinRate = winRate,
            };
        }
    }
}
