/*
 * Converts a Disguise to and from a seven-element MessagePack array, with each property identified
 * only by its position. Serialize writes the sync id, user id, definition name, type, expiry
 * timestamp, expiry-notified flag and fashion string, in that order. Deserialize fills locals by
 * index and builds a new Disguise only after the whole array has been read. The DisguiseType enum
 * and the strings go through the resolver's formatters, while the numbers and the flag are written
 * directly. A null disguise is written and read back as nil.
 */
using System;
using System.Buffers;
using Common;
using MessagePack;
using MessagePack.Formatters;
using MessagePack.Resolvers;
using Models;

namespace AppCore.Formatters.Models
{
    public sealed class DisguiseFormatter : IMessagePackFormatter<global::Models.Disguise>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Disguise value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }
            
            var resolver = options.Resolver;
            // Seven elements; this count, the writes below and the cases in Deserialize must
            // change together.
            writer.WriteArrayHeader(7);
            
            writer.Write(value.SyncId);
            writer.Write(value.UserId);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DefineName, options);
            resolver.GetFormatterWithVerify<global::Models.DisguiseType>().Serialize(ref writer, value.Type, options);
            // ExpiredTimestamp is a long at index 4 and is passed through unchanged; nothing here
            // fixes its unit.
            writer.Write(value.ExpiredTimestamp);
            // The flag is written as a MessagePack boolean at index 5, which is the form
            // ReadBoolean expects when reading it back.
            writer.Write(value.ExpiredNotified);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Fashion, options);
        }
        
        public global::Models.Disguise Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }
            
            var resolver = options.Resolver;
            // A shorter array leaves later fields at their defaults; for example, with five
            // elements ExpiredNotified is false and Fashion is null.
            var _length = reader.ReadArrayHeader();
            var syncId = 0L;
            var userId = 0;
            string defineName = null;
            var type = default(global::Models.DisguiseType);
            var expiredTimestamp = 0L;
            var expiredNotified = false;
            string fashion = null;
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
                    defineName = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                    break;
                case 3:
                    type = resolver.GetFormatterWithVerify<global::Models.DisguiseType>().Deserialize(ref reader, options);
                    break;
                case 4:
                    expiredTimestamp = reader.ReadInt64();
                    break;
                case 5:
                    expiredNotified = reader.ReadBoolean();
                    break;
                case 6:
                    fashion = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                    break;
                default:
                    reader.Skip();
                    break;
                }
            }
            
            // The object is created only after the loop, so a read that throws partway through
            // produces no partly filled Disguise.
            return new global::Models.Disguise
            {
                SyncId = syncId,
                UserId = userId,
                DefineName = defineName,
                Type = type,
                ExpiredTimestamp = expiredTimestamp,
                ExpiredNotified = expiredNotified,
                Fashion = fashion,
            };
        }
    }
}
