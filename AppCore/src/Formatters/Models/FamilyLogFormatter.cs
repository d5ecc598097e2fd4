/*
 * Converts a FamilyLog to and from a five-element MessagePack array: sync id, family id, log id,
 * content text and timestamp, identified by position only. Serialize writes them in that order and
 * Deserialize reads them back by the same indexes, so any reordering must be made in both methods.
 * A null log is written and read as nil.
 */
using System.Buffers;
using Common;
using MessagePack;
using MessagePack.Formatters;
using MessagePack.Resolvers;
using Models;

namespace AppCore.Formatters.Models
{
    public sealed class FamilyLogFormatter : IMessagePackFormatter<global::Models.FamilyLog>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.FamilyLog value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }
            
            var resolver = options.Resolver;
            // Five elements; the cases 0 through 4 in Deserialize depend on this count and order.
            writer.WriteArrayHeader(5);
            
            writer.Write(value.SyncId);
            writer.Write(value.FamilyId);
            // LogId is a long at index 2, and Content is the only element that goes through a
            // resolver formatter.
            writer.Write(value.LogId);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Content, options);
            writer.Write(value.Timestamp);
        }
        
        public global::Models.FamilyLog Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }
            
            var resolver = options.Resolver;
            // A shorter array leaves the unread fields at their defaults; for example, a length of
            // 3 gives a null Content and a Timestamp of 0.
            var _length = reader.ReadArrayHeader();
            var syncId = 0L;
            var familyId = 0L;
            var logId = 0L;
            string content = null;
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
                    logId = reader.ReadInt64();
                    break;
                case 3:
                    content = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                    break;
                case 4:
                    timestamp = reader.ReadInt64();
                    break;
                default:
                    // Elements past index 4 are skipped, so a longer array is still read without
                    // error.
                    reader.Skip();
                    break;
                }
            }
            
            return new global::Models.FamilyLog
            {
                SyncId = syncId,
                FamilyId = familyId,
                LogId = logId,
                Content = content,
                Timestamp = timestamp,
            };
        }
    }
}
