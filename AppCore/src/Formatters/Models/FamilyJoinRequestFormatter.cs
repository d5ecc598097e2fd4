/*
 * Converts a FamilyJoinRequest to and from an eight-element MessagePack array whose fields are
 * identified by position only. The order is sync id, family id, user id, nickname, head icon, head
 * frame, sex and timestamp, and Serialize and Deserialize must keep it identical. The three
 * strings and the Sex enum use the resolver's formatters, while the ids and the timestamp are
 * written directly as integers. A null request is written and read as nil.
 */
using System.Buffers;
using Common;
using MessagePack;
using MessagePack.Formatters;
using MessagePack.Resolvers;
using Models;

namespace AppCore.Formatters.Models
{
    public sealed class FamilyJoinRequestFormatter : IMessagePackFormatter<global::Models.FamilyJoinRequest>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.FamilyJoinRequest value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }
            
            var resolver = options.Resolver;
            // Eight elements; this count, the eight writes below and the eight cases in
            // Deserialize must stay in step.
            writer.WriteArrayHeader(8);
            
            // SyncId and FamilyId are longs at indexes 0 and 1, and UserId is an int at index 2.
            // Swapping the id writes without swapping the reads would put each value into the
            // other field.
            writer.Write(value.SyncId);
            writer.Write(value.FamilyId);
            writer.Write(value.UserId);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.NickName, options);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.HeadIcon, options);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.HeadFrame, options);
            // Sex goes through the resolver, so its encoding depends on the formatter registered
            // for the enum.
            resolver.GetFormatterWithVerify<global::Models.Sex>().Serialize(ref writer, value.Sex, options);
            writer.Write(value.Timestamp);
        }
        
        public global::Models.FamilyJoinRequest Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }
            
            var resolver = options.Resolver;
            // If fewer than eight elements arrive, later fields keep their defaults; for example,
            // a length of 3 yields null strings, default Sex and a Timestamp of 0.
            var _length = reader.ReadArrayHeader();
            var syncId = 0L;
            var familyId = 0L;
            var userId = 0;
            string nickName = null;
            string headIcon = null;
            string headFrame = null;
            var sex = default(global::Models.Sex);
            var timestamp = 0L;
            for (var i = 0; i < _length; i++)
            {
                switch (i)
                {
                case 0:
                    syncId = reader.ReadInt64();
                    break;
                case 1:
                    familyId = reader.ReadInt64();
                    break;
                case 2:
                    userId = reader.ReadInt32();
                    break;
                case 3:
                    nickName = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                    break;
                case 4:
                    headIcon = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                    break;
                case 5:
                    headFrame = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                    break;
                case 6:
                    sex = resolver.GetFormatterWithVerify<global::Models.Sex>().Deserialize(ref reader, options);
                    break;
                case 7:
                    // Timestamp is read with ReadInt64, matching the long written at index 7.
                    timestamp = reader.ReadInt64();
                    break;
                default:
                    reader.Skip();
                    break;
                }
            }
            
            // Values are assembled into a new object only after the loop has consumed the whole
            // array.
            return new global::Models.FamilyJoinRequest
            {
                SyncId = syncId,
                FamilyId = familyId,
                UserId = userId,
                NickName = nickName,
                HeadIcon = headIcon,
                HeadFrame = headFrame,
                Sex = sex,
                Timestamp = timestamp,
            };
        }
    }
}
