/*
 * Converts a FamilyJoinInvite to and from an eight-element MessagePack array whose fields are
 * identified by position only. Serialize writes the sync id, user id, family id, family name,
 * owner id, owner nickname, VIP expiry timestamp and invite timestamp, in that order. Deserialize
 * reads them back by the same indexes into a new object. Only the two strings go through resolver
 * formatters; the rest are direct integer writes. A null invite is written and read as nil.
 */
using System.Buffers;
using Common;
using MessagePack;
using MessagePack.Formatters;
using MessagePack.Resolvers;
using Models;

namespace AppCore.Formatters.Models
{
    public sealed class FamilyJoinInviteFormatter : IMessagePackFormatter<global::Models.FamilyJoinInvite>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.FamilyJoinInvite value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }
            
            var resolver = options.Resolver;
            // Eight elements; the highest case index in Deserialize, 7, must stay one less than
            // this count.
            writer.WriteArrayHeader(8);
            
            writer.Write(value.SyncId);
            writer.Write(value.UserId);
            // FamilyId is a long placed between the int fields UserId and OwnerId, so the reader's
            // matching ReadInt64 at index 2 must not become ReadInt32, which throws on values
            // beyond int range.
            writer.Write(value.FamilyId);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.FamilyName, options);
            writer.Write(value.OwnerId);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.OwnerNickName, options);
            // The two timestamps close the array as longs at indexes 6 and 7.
            writer.Write(value.VipExpiredTimestamp);
            writer.Write(value.Timestamp);
        }
        
        public global::Models.FamilyJoinInvite Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }
            
            var resolver = options.Resolver;
            // A shorter array leaves the unread fields at their defaults; for example, a length of
            // 6 gives both timestamps as 0.
            var _length = reader.ReadArrayHeader();
            var syncId = 0L;
            var userId = 0;
            var familyId = 0L;
            string familyName = null;
            var ownerId = 0;
            string ownerNickName = null;
            var vipExpiredTimestamp = 0L;
            var timestamp = 0L;
            for (var i = 0; i < _length; i++)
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
                    familyId = reader.ReadInt64();
                    break;
                case 3:
                    familyName = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                    break;
                case 4:
                    ownerId = reader.ReadInt32();
                    break;
                case 5:
                    ownerNickName = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                    break;
                case 6:
                    vipExpiredTimestamp = reader.ReadInt64();
                    break;
                case 7:
                    timestamp = reader.ReadInt64();
                    break;
                default:
                    // Extra elements beyond index 7 are skipped whole.
                    reader.Skip();
                    break;
                }
            }
            
            // The invite is created only after every element has been read, so a failure partway
            // through leaves no partial object.
            return new global::Models.FamilyJoinInvite
            {
                SyncId = syncId,
                UserId = userId,
                FamilyId = familyId,
                FamilyName = familyName,
                OwnerId = ownerId,
                OwnerNickName = ownerNickName,
                VipExpiredTimestamp = vipExpiredTimestamp,
                Timestamp = timestamp,
            };
        }
    }
}
