/*
 * Encodes a BoxLimit as a four-element MessagePack array of SyncId, UserId, DefineName and Count,
 * the same layout BoxAwardLimitFormatter uses, and decodes it by position. Null is written as nil,
 * and nil decodes to null.
 */
using System;
using MessagePack;
using MessagePack.Formatters;
using Models;

namespace AppCore.Formatters.Models
{
    public sealed class BoxLimitFormatter : IMessagePackFormatter<BoxLimit>
    {
        public void Serialize(ref MessagePackWriter writer, BoxLimit value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            IFormatterResolver formatterResolver = options.Resolver;
            // The 4 here has to equal the number of values written next. Otherwise a reader would
            // take the following value in the stream as part of this record.
            writer.WriteArrayHeader(4);
            writer.Write(value.SyncId);
            writer.Write(value.UserId);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DefineName, options);
            writer.Write(value.Count);
        }

        public BoxLimit Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) return null;

            IFormatterResolver formatterResolver = options.Resolver;
            int num = reader.ReadArrayHeader();
            long syncId = 0L;
            int userId = 0;
            string defineName = null;
            int count = 0;
            // An empty array gives a BoxLimit with every field at its default, including a null
            // DefineName. Extra elements are skipped one by one.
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
            return new BoxLimit { SyncId = syncId, UserId = userId, DefineName = defineName, Count = count };
        }
    }
}
