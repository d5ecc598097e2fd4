/*
 * Converts PropsRecord objects to and from a six-element MessagePack array holding SyncId, UserId,
 * Id, DefineName, Count and ExpiredTimestamp at positions 0 to 5. A null object is written and
 * read as nil. Deserialize reads each position into a local and assigns them all to a new object
 * at the end.
 */
using System;
using MessagePack;
using MessagePack.Formatters;
using Models;

namespace AppCore.Formatters.Models
{
    public sealed class PropsRecordFormatter : IMessagePackFormatter<PropsRecord>
    {
        public void Serialize(ref MessagePackWriter writer, PropsRecord value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var formatterResolver = options.Resolver;
            // Six must match the writes below, in the same order as cases 0 to 5.
            writer.WriteArrayHeader(6);
            writer.Write(value.SyncId);
            writer.Write(value.UserId);
            // Id is an Int64 and is read back with ReadInt64 at index 2, so it takes the full
            // 64-bit range, unlike UserId.
            writer.Write(value.Id);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DefineName, options);
            writer.Write(value.Count);
            writer.Write(value.ExpiredTimestamp);
        }

        public PropsRecord Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            var formatterResolver = options.Resolver;
            // A length of 4 leaves Count and ExpiredTimestamp at 0; elements past index 5 are
            // skipped.
            var length = reader.ReadArrayHeader();
            var __SyncId__ = default(long);
            var __UserId__ = default(Int32);
            var __Id__ = default(Int64);
            var __DefineName__ = default(String);
            var __Count__ = default(Int32);
            var __ExpiredTimestamp__ = default(Int64);
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __SyncId__ = reader.ReadInt64();
                        continue;
                    case 1:
                        __UserId__ = reader.ReadInt32();
                        continue;
                    case 2:
                        __Id__ = reader.ReadInt64();
                        continue;
                    case 3:
                        // A nil element gives a null DefineName.
                        __DefineName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 4:
                        __Count__ = reader.ReadInt32();
                        continue;
                    case 5:
                        __ExpiredTimestamp__ = reader.ReadInt64();
                        continue;
                    default:
                        reader.Skip();
                        continue;
                }
            }

            var ____result = new PropsRecord();
            ____result.SyncId = __SyncId__;
            ____result.UserId = __UserId__;
            ____result.Id = __Id__;
            ____result.DefineName = __DefineName__;
            ____result.Count = __Count__;
            ____result.ExpiredTimestamp = __ExpiredTimestamp__;
            return ____result;
        }
    }
}
