/*
 * Converts LastStandModeRestoreFightSyncData to and from a six-element MessagePack array. Every
 * member belongs to BaseRestoreFightSyncData<LastStandModeFightContext> and is reached through a
 * cast to that type. Position identifies each member: StateId, RemainingTime, LineGridName,
 * LineGrids, Contexts, then SeriousBattleStateDuration. The grid map and the context list are
 * delegated to formatters from options.Resolver, so their elements go through whatever formatters
 * it returns for LineGrid and LastStandModeFightContext. Null is stored as nil and read back as
 * null.
 */
using Models;
using MessagePack;
using MessagePack.Formatters;
using System.Collections.Generic;

namespace AppCore.Formatters.Models
{
    public sealed class LastStandModeRestoreFightSyncDataFormatter : IMessagePackFormatter<global::Models.LastStandModeRestoreFightSyncData>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.LastStandModeRestoreFightSyncData value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var formatterResolver = options.Resolver;
            // The count of 6 must match the writes below and must equal the highest case index in
            // Deserialize plus one.
            writer.WriteArrayHeader(6);
            writer.Write(((global::Models.BaseRestoreFightSyncData<global::Models.LastStandModeFightContext>)value).StateId);
            writer.Write(((global::Models.BaseRestoreFightSyncData<global::Models.LastStandModeFightContext>)value).RemainingTime);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, ((global::Models.BaseRestoreFightSyncData<global::Models.LastStandModeFightContext>)value).LineGridName, options);
            // GetFormatterWithVerify throws if the resolver has no formatter for SortedList<int,
            // LineGrid>, and the same holds for the context list on the next line.
            formatterResolver.GetFormatterWithVerify<SortedList<int, global::Models.LineGrid>>().Serialize(ref writer, ((global::Models.BaseRestoreFightSyncData<global::Models.LastStandModeFightContext>)value).LineGrids, options);
            formatterResolver.GetFormatterWithVerify<List<global::Models.LastStandModeFightContext>>().Serialize(ref writer, ((global::Models.BaseRestoreFightSyncData<global::Models.LastStandModeFightContext>)value).Contexts, options);
            writer.Write(((global::Models.BaseRestoreFightSyncData<global::Models.LastStandModeFightContext>)value).SeriousBattleStateDuration);
        }

        public global::Models.LastStandModeRestoreFightSyncData Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            var formatterResolver = options.Resolver;
            // A shorter array leaves the trailing members at their defaults. For example, a
            // 4-element array leaves Contexts null and SeriousBattleStateDuration at 0, and
            // elements past index 5 are skipped.
            var length = reader.ReadArrayHeader();
            var __StateId__ = default(int);
            var __RemainingTime__ = default(long);
            var __LineGridName__ = default(string);
            var __LineGrids__ = default(SortedList<int, global::Models.LineGrid>);
            var __Contexts__ = default(List<global::Models.LastStandModeFightContext>);
            var __SeriousBattleStateDuration__ = default(long);

            // Cases 2 to 4 hand the reader to nested formatters. Each must consume exactly one
            // complete value so that the next index lines up.
            for (int i = 0; i < length; i++)
            {
                var key = i;
                switch (key)
                {
                    case 0:
                        // StateId is read as a 32-bit int, while RemainingTime and
                        // SeriousBattleStateDuration are read as 64-bit values.
                        __StateId__ = reader.ReadInt32();
                        break;
                    case 1:
                        __RemainingTime__ = reader.ReadInt64();
                        break;
                    case 2:
                        __LineGridName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 3:
                        __LineGrids__ = formatterResolver.GetFormatterWithVerify<SortedList<int, global::Models.LineGrid>>().Deserialize(ref reader, options);
                        break;
                    case 4:
                        __Contexts__ = formatterResolver.GetFormatterWithVerify<List<global::Models.LastStandModeFightContext>>().Deserialize(ref reader, options);
                        break;
                    case 5:
                        __SeriousBattleStateDuration__ = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            // The members are set through casts to the base type, and only after all elements are
            // read, mirroring how Serialize reads them.
            var ____result = new global::Models.LastStandModeRestoreFightSyncData();
            ((global::Models.BaseRestoreFightSyncData<global::Models.LastStandModeFightContext>)____result).StateId = __StateId__;
            ((global::Models.BaseRestoreFightSyncData<global::Models.LastStandModeFightContext>)____result).RemainingTime = __RemainingTime__;
            ((global::Models.BaseRestoreFightSyncData<global::Models.LastStandModeFightContext>)____result).LineGridName = __LineGridName__;
            ((global::Models.BaseRestoreFightSyncData<global::Models.LastStandModeFightContext>)____result).LineGrids = __LineGrids__;
            ((global::Models.BaseRestoreFightSyncData<global::Models.LastStandModeFightContext>)____result).Contexts = __Contexts__;
            ((global::Models.BaseRestoreFightSyncData<global::Models.LastStandModeFightContext>)____result).SeriousBattleStateDuration = __SeriousBattleStateDuration__;
            return ____result;
        }
    }

}
