/*
 * Converts PVERestoreFightSyncData objects to and from a seven-element MessagePack array, with a
 * null object as nil. Serialize writes StateId and RemainingTime, the grid name, the sorted grid
 * list, the PVEFightContext list, and then two more longs. Deserialize reads them back by position
 * into locals and builds the object at the end. Nested values use formatters from
 * options.Resolver, so each list entry goes through whichever formatter that resolver holds for
 * its type. Indices 0 to 5 follow the PVPRestoreFightSyncDataFormatter layout except for the
 * element type of Contexts, and index 6 adds BattleDurationLimit.
 */
using System;
using System.Collections.Generic;
using MessagePack;
using MessagePack.Formatters;
using Models;

namespace AppCore.Formatters.Models
{
    public sealed class PVERestoreFightSyncDataFormatter : IMessagePackFormatter<PVERestoreFightSyncData>
    {
        public void Serialize(ref MessagePackWriter writer, PVERestoreFightSyncData value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var formatterResolver = options.Resolver;
            // Seven values follow, matching cases 0 to 6 in Deserialize.
            writer.WriteArrayHeader(7);
            writer.Write(value.StateId);
            writer.Write(value.RemainingTime);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.LineGridName, options);
            // The SortedList is handed whole to the resolver's formatter. GetFormatterWithVerify
            // fails if no formatter is registered for SortedList<int, LineGrid>.
            formatterResolver.GetFormatterWithVerify<System.Collections.Generic.SortedList<int, global::Models.LineGrid>>().Serialize(ref writer, value.LineGrids, options);
            // Each PVEFightContext in the list is written by the resolver's formatter for that
            // type, nested as one element at index 4.
            formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.PVEFightContext>>().Serialize(ref writer, value.Contexts, options);
            writer.Write(value.SeriousBattleStateDuration);
            writer.Write(value.BattleDurationLimit);
        }

        public PVERestoreFightSyncData Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            var formatterResolver = options.Resolver;
            // A six-element array that ends at SeriousBattleStateDuration leaves
            // BattleDurationLimit at 0.
            var length = reader.ReadArrayHeader();
            var __StateId__ = default(Int32);
            var __RemainingTime__ = default(long);
            var __LineGridName__ = default(String);
            var __LineGrids__ = default(System.Collections.Generic.SortedList<int, global::Models.LineGrid>);
            var __Contexts__ = default(System.Collections.Generic.List<global::Models.PVEFightContext>);
            var __SeriousBattleStateDuration__ = default(long);
            var __BattleDurationLimit__ = default(long);
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __StateId__ = reader.ReadInt32();
                        continue;
                    case 1:
                        __RemainingTime__ = reader.ReadInt64();
                        continue;
                    case 2:
                        __LineGridName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 3:
                        __LineGrids__ = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.SortedList<int, global::Models.LineGrid>>().Deserialize(ref reader, options);
                        continue;
                    case 4:
                        // If the element here is nil, Contexts comes back null rather than as an
                        // empty list.
                        __Contexts__ = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.PVEFightContext>>().Deserialize(ref reader, options);
                        continue;
                    case 5:
                        __SeriousBattleStateDuration__ = reader.ReadInt64();
                        continue;
                    case 6:
                        __BattleDurationLimit__ = reader.ReadInt64();
                        continue;
                    // Indices beyond 6 are skipped, so longer arrays can still be read.
                    default:
                        reader.Skip();
                        continue;
                }
            }

            var ____result = new PVERestoreFightSyncData();
            ____result.StateId = __StateId__;
            ____result.RemainingTime = __RemainingTime__;
            ____result.LineGridName = __LineGridName__;
            ____result.LineGrids = __LineGrids__;
            ____result.Contexts = __Contexts__;
            ____result.SeriousBattleStateDuration = __SeriousBattleStateDuration__;
            ____result.BattleDurationLimit = __BattleDurationLimit__;
            return ____result;
        }
    }
}
