/*
 * Maps a BoxAwardLimit to a four-element MessagePack array of SyncId, UserId, DefineName and
 * Count, and rebuilds it from the same positions. A null record is written as nil, and nil reads
 * back as null. Both methods must keep the same order.
 */
using System;
using MessagePack;
using MessagePack.Formatters;
using Models;

namespace AppCore.Formatters.Models
{
    public sealed class BoxAwardLimitFormatter : IMessagePackFormatter<BoxAwardLimit>
    {
        public void Serialize(ref MessagePackWriter writer, BoxAwardLimit value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            IFormatterResolver formatterResolver = options.Resolver;
            writer.WriteArrayHeader(4);
            writer.Write(value.SyncId);
            writer.Write(value.UserId);
            // The string formatter comes from the options' resolver. GetFormatterWithVerify throws
            // if the resolver has no formatter for string.
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DefineName, options);
            writer.Write(value.Count);
        }

        public BoxAwardLimit Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) return null;

            IFormatterResolver formatterResolver = options.Resolver;
            int num = reader.ReadArrayHeader();
            long syncId = 0L;
            int userId = 0;
            string defineName = null;
            int count = 0;
            // Elements are matched by index. With three elements Count stays 0, and any element
            // past index 3 is skipped.
            for (int i = 0; i < num; i++)
            {
                switch (i)
                {
                    case 0: syncId = reader.ReadInt64(); break;
                    case 1: userId = reader.ReadInt32(); break;
                    case 2: defineName = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options); break;
                    case 3: count = reader.ReadInt32(); break;
                    default: reader.Skip(); break;
                }
            }
            return new BoxAwardLimit { SyncId = syncId, UserId = userId, DefineName = defineName, Count = count };
        }
    }
}
