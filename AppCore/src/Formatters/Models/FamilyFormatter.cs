/*
 * Converts a Family to and from a thirteen-element MessagePack array in which fields are
 * identified by position only. Besides scalar fields it carries three keyed collections: members,
 * join requests and logs. Each collection is serialized through the resolver's formatter for its
 * IntKeySyncDictionary or LongKeySyncDictionary type. Serialize and Deserialize share one index
 * order. Deserialize gathers values into locals and builds the Family once the loop ends, leaving
 * any field whose index is absent at its default. A null family is encoded as nil.
 */
using System.Buffers;
using Common;
using MessagePack;
using MessagePack.Formatters;
using MessagePack.Resolvers;
using Models;

namespace AppCore.Formatters.Models
{
    public sealed class FamilyFormatter : IMessagePackFormatter<global::Models.Family>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Family value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }
            
            var resolver = options.Resolver;
            // Thirteen elements; the header count, the writes below and the cases in Deserialize
            // must change together.
            writer.WriteArrayHeader(13);
            
            writer.Write(value.SyncId);
            // FamilyId is a long and OwnerId an int, and the ReadInt64 and ReadInt32 calls at
            // indexes 1 and 2 keep those widths.
            writer.Write(value.FamilyId);
            writer.Write(value.OwnerId);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Name, options);
            // MemberCount is written as its own int, separate from the member collection at index
            // 8; nothing here keeps the two consistent.
            writer.Write(value.MemberCount);
            writer.Write(value.Vitality);
            writer.Write(value.CreateTimestamp);
            writer.Write(value.VipExpiredTimestamp);
            // Each collection takes exactly one element, at indexes 8, 9 and 10, whatever the size
            // of its own encoding. Members and join requests are keyed by int, and logs by long.
            resolver.GetFormatterWithVerify<global::Common.IntKeySyncDictionary<global::Models.FamilyMember>>().Serialize(ref writer, value.FamilyMembers, options);
            resolver.GetFormatterWithVerify<global::Common.IntKeySyncDictionary<global::Models.FamilyJoinRequest>>().Serialize(ref writer, value.FamilyJoinRequests, options);
            resolver.GetFormatterWithVerify<global::Common.LongKeySyncDictionary<global::Models.FamilyLog>>().Serialize(ref writer, value.FamilyLogs, options);
            // VipExpiredNotified and VipDailyUpGrowth follow the collections at indexes 11 and 12.
            writer.Write(value.VipExpiredNotified);
            writer.Write(value.VipDailyUpGrowth);
        }
        
        public global::Models.Family Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }
            
            var resolver = options.Resolver;
            // With a twelve-element array, for example, VipDailyUpGrowth stays 0; with an
            // eight-element array all three collections stay null.
            var _length = reader.ReadArrayHeader();
            var syncId = 0L;
            var familyId = 0L;
            var ownerId = 0;
            string name = null;
            var memberCount = 0;
            var vitality = 0;
            var createTimestamp = 0L;
            var vipExpiredTimestamp = 0L;
            // The collections start as null, so a Family read from a short array has null
            // collections rather than empty ones.
            global::Common.IntKeySyncDictionary<global::Models.FamilyMember> familyMembers = null;
            global::Common.IntKeySyncDictionary<global::Models.FamilyJoinRequest> familyJoinRequests = null;
            global::Common.LongKeySyncDictionary<global::Models.FamilyLog> familyLogs = null;
            var vipExpiredNotified = false;
            var vipDailyUpGrowth = 0;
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
                    ownerId = reader.ReadInt32();
                    break;
                case 3:
                    name = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                    break;
                case 4:
                    memberCount = reader.ReadInt32();
                    break;
                case 5:
                    vitality = reader.ReadInt32();
                    break;
                case 6:
                    createTimestamp = reader.ReadInt64();
                    break;
                case 7:
                    vipExpiredTimestamp = reader.ReadInt64();
                    break;
                case 8:
                    // The collection is read entirely through its resolver formatter, which
                    // consumes the whole nested element before case 9 runs.
                    familyMembers = resolver.GetFormatterWithVerify<global::Common.IntKeySyncDictionary<global::Models.FamilyMember>>().Deserialize(ref reader, options);
                    break;
                case 9:
                    familyJoinRequests = resolver.GetFormatterWithVerify<global::Common.IntKeySyncDictionary<global::Models.FamilyJoinRequest>>().Deserialize(ref reader, options);
                    break;
                case 10:
                    familyLogs = resolver.GetFormatterWithVerify<global::Common.LongKeySyncDictionary<global::Models.FamilyLog>>().Deserialize(ref reader, options);
                    break;
                case 11:
                    vipExpiredNotified = reader.ReadBoolean();
                    break;
                case 12:
                    vipDailyUpGrowth = reader.ReadInt32();
                    break;
                default:
                    // Elements past index 12 are skipped so that a longer array is still accepted.
                    reader.Skip();
                    break;
                }
            }
            
            return new global::Models.Family
            {
                SyncId = syncId,
                FamilyId = familyId,
                OwnerId = ownerId,
                Name = name,
                MemberCount = memberCount,
                Vitality = vitality,
                CreateTimestamp = createTimestamp,
                VipExpiredTimestamp = vipExpiredTimestamp,
                FamilyMembers = familyMembers,
                FamilyJoinRequests = familyJoinRequests,
                FamilyLogs = familyLogs,
                VipExpiredNotified = vipExpiredNotified,
                VipDailyUpGrowth = vipDailyUpGrowth,
            };
        }
    }
}
