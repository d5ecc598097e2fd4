/*
 * Converts PveTargetCompletion objects to and from a seven-element MessagePack array: SyncId,
 * UserId and Count, then the cell and card define names, TargetCount, and CollectType at position
 * 6. A null object is written and read as nil. The strings and CollectType go through formatters
 * from options.Resolver, and the numbers are written directly. Deserialize fills locals by
 * position and assigns them to a new object at the end.
 */
using System;
using MessagePack;
using MessagePack.Formatters;
using Models;

namespace AppCore.Formatters.Models
{
    public sealed class PveTargetCompletionFormatter : IMessagePackFormatter<PveTargetCompletion>
    {
        public void Serialize(ref MessagePackWriter writer, PveTargetCompletion value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var formatterResolver = options.Resolver;
            // Seven must match the writes below, in the order read by cases 0 to 6.
            writer.WriteArrayHeader(7);
            writer.Write(value.SyncId);
            writer.Write(value.UserId);
            writer.Write(value.Count);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.CellDefineName, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.CardDefineName, options);
            writer.Write(value.TargetCount);
            // CollectType is written by the resolver's formatter for PveLevelCollectType, so that
            // formatter decides how it appears in the data.
            formatterResolver.GetFormatterWithVerify<PveLevelCollectType>().Serialize(ref writer, value.CollectType, options);
        }

        public PveTargetCompletion Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            var formatterResolver = options.Resolver;
            // A length of 6 leaves CollectType at default(PveLevelCollectType), and a length of 3
            // also leaves both define names null and TargetCount at 0.
            var length = reader.ReadArrayHeader();
            var __SyncId__ = default(long);
            var __UserId__ = default(Int32);
            var __Count__ = default(Int32);
            var __CellDefineName__ = default(String);
            var __CardDefineName__ = default(String);
            var __TargetCount__ = default(Int32);
            var __CollectType__ = default(PveLevelCollectType);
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
                        __Count__ = reader.ReadInt32();
                        continue;
                    case 3:
                        __CellDefineName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 4:
                        __CardDefineName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 5:
                        __TargetCount__ = reader.ReadInt32();
                        continue;
                    case 6:
                        // Read through the same resolver formatter that wrote index 6.
                        __CollectType__ = formatterResolver.GetFormatterWithVerify<PveLevelCollectType>().Deserialize(ref reader, options);
                        continue;
                    default:
                        reader.Skip();
                        continue;
                }
            }

            // Created only once every element is consumed, so indices missing from the data keep
            // their defaults.
            var ____result = new PveTargetCompletion();
            ____result.SyncId = __SyncId__;
            ____result.UserId = __UserId__;
            ____result.Count = __Count__;
            ____result.CellDefineName = __CellDefineName__;
            ____result.CardDefineName = __CardDefineName__;
            ____result.TargetCount = __TargetCount__;
            ____result.CollectType = __CollectType__;
            return ____result;
        }
    }
}
