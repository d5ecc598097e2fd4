/*
 * Converts a Contest to and from a six-element MessagePack array in which each property is
 * identified only by its position. Serialize writes two long identifiers, the definition name, the
 * state and two int counters in a fixed order. Deserialize rebuilds a new Contest from the same
 * indexes, so changing the order in one method needs the same change in the other. Nil stands for
 * a null contest.
 */
using System.Buffers;
using Common;
using MessagePack;
using MessagePack.Formatters;
using MessagePack.Resolvers;
using Models;

namespace AppCore.Formatters.Models
{
    public sealed class ContestFormatter : IMessagePackFormatter<global::Models.Contest>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Contest value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }
            
            var resolver = options.Resolver;
            writer.WriteArrayHeader(6);
            
            // SyncId and Id are longs. MessagePackWriter.Write picks the smallest integer encoding
            // that holds each value.
            writer.Write(value.SyncId);
            writer.Write(value.Id);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DefineName, options);
            // ContestState goes through the resolver rather than a direct write, so how the enum
            // is encoded depends on the formatter registered for it.
            resolver.GetFormatterWithVerify<global::Models.ContestState>().Serialize(ref writer, value.State, options);
            writer.Write(value.PlayerCount);
            writer.Write(value.TotalPlayerCount);
        }
        
        public global::Models.Contest Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }
            
            var resolver = options.Resolver;
            // Missing trailing elements leave their fields at zero, null or the enum default; for
            // example, a four-element array gives PlayerCount and TotalPlayerCount of 0.
            var _length = reader.ReadArrayHeader();
            var syncId = 0L;
            var id = 0L;
            string defineName = null;
            var state = default(global::Models.ContestState);
            var playerCount = 0;
            var totalPlayerCount = 0;
            for (var i = 0; i < _length; i++)
            {
                switch (i)
                {
                case 0:
                    // ReadInt64 accepts any MessagePack integer that fits in a long, so a value
                    // written in a smaller encoding reads back unchanged.
                    syncId = reader.ReadInt64();
                    break;
                case 1:
                    id = reader.ReadInt64();
                    break;
                case 2:
                    defineName = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                    break;
                case 3:
                    state = resolver.GetFormatterWithVerify<global::Models.ContestState>().Deserialize(ref reader, options);
                    break;
                case 4:
                    playerCount = reader.ReadInt32();
                    break;
                case 5:
                    totalPlayerCount = reader.ReadInt32();
                    break;
                default:
                    // Extra elements beyond index 5 are skipped whole, keeping the reader aligned
                    // for the data after this array.
                    reader.Skip();
                    break;
                }
            }
            
            return new global::Models.Contest
            {
                SyncId = syncId,
                Id = id,
                DefineName = defineName,
                State = state,
                PlayerCount = playerCount,
                TotalPlayerCount = totalPlayerCount,
            };
        }
    }
}
