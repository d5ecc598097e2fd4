/*
 * Converts PVELevelRecord objects to and from a four-element MessagePack array, with SyncId,
 * UserId, LevelName and Star at positions 0 to 3. A null object is written and read as nil.
 */
using System;
using MessagePack;
using MessagePack.Formatters;
using Models;

namespace AppCore.Formatters.Models
{
    public sealed class PVELevelRecordFormatter : IMessagePackFormatter<PVELevelRecord>
    {
        public void Serialize(ref MessagePackWriter writer, PVELevelRecord value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var formatterResolver = options.Resolver;
            // Four must match the writes below. LevelName goes through the resolver's string
            // formatter, which writes nil for a null name.
            writer.WriteArrayHeader(4);
            writer.Write(value.SyncId);
            writer.Write(value.UserId);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.LevelName, options);
            writer.Write(value.Star);
        }

        public PVELevelRecord Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            var formatterResolver = options.Resolver;
            // The array length bounds the loop. A three-element array leaves Star at 0, and in a
            // five-element array the last element goes to the default case and is skipped.
            var length = reader.ReadArrayHeader();
            var __SyncId__ = default(long);
            var __UserId__ = default(Int32);
            var __LevelName__ = default(String);
            var __Star__ = default(Int32);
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
                        // A nil element here gives a null LevelName.
                        __LevelName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 3:
                        __Star__ = reader.ReadInt32();
                        continue;
                    default:
                        reader.Skip();
                        continue;
                }
            }

            // Built from the locals after the loop, so any index missing from the data keeps its
            // default.
            var ____result = new PVELevelRecord();
            ____result.SyncId = __SyncId__;
            ____result.UserId = __UserId__;
            ____result.LevelName = __LevelName__;
            ____result.Star = __Star__;
            return ____result;
        }
    }
}
