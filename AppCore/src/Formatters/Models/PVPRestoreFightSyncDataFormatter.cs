/*
 * Converts PVPRestoreFightSyncData objects to and from a six-element MessagePack array, with a
 * null object as nil. Serialize writes StateId, RemainingTime, the grid name, the sorted grid
 * list, the PVPFightContext list and SeriousBattleStateDuration, in that order. Deserialize reads
 * each index into a local, skips any extra elements, and builds the object last. The nested grid
 * list and contexts use formatters from options.Resolver.
 */
using System;
using System.Collections.Generic;
using MessagePack;
using MessagePack.Formatters;
using Models;

namespace AppCore.Formatters.Models
{
    public sealed class PVPRestoreFightSyncDataFormatter : IMessagePackFormatter<PVPRestoreFightSyncData>
    {
        public void Serialize(ref MessagePackWriter writer, PVPRestoreFightSyncData value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var formatterResolver = options.Resolver;
            // Six values, indices 0 to 5. Unlike the PVE layout, there is no BattleDurationLimit
            // at index 6.
            writer.WriteArrayHeader(6);
            writer.Write(value.StateId);
            writer.Write(value.RemainingTime);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.LineGridName, options);
            formatterResolver.GetFormatterWithVerify<System.Collections.Generic.SortedList<int, global::Models.LineGrid>>().Serialize(ref writer, value.LineGrids, options);
            // Contexts holds PVPFightContext entries, and the resolver's formatter for that type
            // writes each one.
            formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.PVPFightContext>>().Serialize(ref writer, value.Contexts, options);
            writer.Write(value.SeriousBattleStateDuration);
        }

        public PVPRestoreFightSyncData Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            var formatterResolver = options.Resolver;
            // A length below 6 leaves the later locals at their defaults; a length of 4, for
            // example, leaves Contexts null and SeriousBattleStateDuration 0.
            var length = reader.ReadArrayHeader();
            var __StateId__ = default(Int32);
            var __RemainingTime__ = default(long);
            var __LineGridName__ = default(String);
            var __LineGrids__ = default(System.Collections.Generic.SortedList<int, global::Models.LineGrid>);
            var __Contexts__ = default(System.Collections.Generic.List<global::Models.PVPFightContext>);
            var __SeriousBattleStateDuration__ = default(long);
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
                        // A nil element gives a null Contexts rather than an empty list.
                        __Contexts__ = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.PVPFightContext>>().Deserialize(ref reader, options);
                        continue;
                    case 5:
                        __SeriousBattleStateDuration__ = reader.ReadInt64();
                        continue;
                    // A seven-element array, such as the PVE layout with BattleDurationLimit, has
                    // its last element skipped here.
                    default:
                        reader.Skip();
                        continue;
                }
            }

            var ____result = new PVPRestoreFightSyncData();
            ____result.StateId = __StateId__;
            ____result.RemainingTime = __RemainingTime__;
            ____result.LineGridName = __LineGridName__;
            ____result.LineGrids = __LineGrids__;
            ____result.Contexts = __Contexts__;
            ____result.SeriousBattleStateDuration = __SeriousBattleStateDuration__;
            return ____result;
        }
    }
}
