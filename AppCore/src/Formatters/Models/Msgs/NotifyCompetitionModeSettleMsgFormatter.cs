/*
 * Converts a NotifyCompetitionModeSettleMsg to and from a nine-element MessagePack array keyed by
 * position. Serialize writes the winner, SpentTime, the 64-bit FightId, the shared RaceRecord, the
 * list of per-player CompetitionModeSettleInfo results and four trailing flags and values.
 * Deserialize reads them back into locals in that order and builds the message once the array is
 * consumed. Nested values and the list go through formatters from options.Resolver, so each
 * Results element is encoded by whatever formatter the resolver holds for
 * CompetitionModeSettleInfo.
 */
using System;
using System.Collections.Generic;
using MessagePack;
using Models;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class NotifyCompetitionModeSettleMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.NotifyCompetitionModeSettleMsg>
    {

        public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Msgs.NotifyCompetitionModeSettleMsg value, global::MessagePack.MessagePackSerializerOptions options)
        {
            global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
            // Nine matches the number of writes below. Keeping the two in step is what lets a
            // reader know where this message ends.
            writer.WriteArrayHeader(9);
            writer.Write(value.WinnerUnion);
            formatterResolver.GetFormatterWithVerify<global::System.TimeSpan>().Serialize(ref writer, value.SpentTime, options);
            // FightId is a long, and its position is read back with ReadInt64, so a value beyond
            // the int range survives the round trip.
            writer.Write(value.FightId);
            formatterResolver.GetFormatterWithVerify<global::Models.LineGridRace>().Serialize(ref writer, value.RaceRecord, options);
            // The whole list is written as a single element. The collection formatter writes a
            // null list as nil and reads it back as null, while an empty list stays an empty
            // array.
            formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Models.Msgs.CompetitionModeSettleInfo>>().Serialize(ref writer, value.Results, options);
            writer.Write(value.Quitted);
            writer.Write(value.TargetUserId);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.MapName, options);
            writer.Write(value.BattleEnded);
        }

        public global::Models.Msgs.NotifyCompetitionModeSettleMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
        {
            // A nil where the array should be ends deserialization with an exception instead of
            // producing a null message.
            if (reader.TryReadNil())
            {
                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            // With fewer than nine elements, the missing trailing fields keep their defaults. For
            // example, a 5-element array leaves Quitted and BattleEnded false, TargetUserId 0 and
            // MapName null.
            var length = reader.ReadArrayHeader();
            var __WinnerUnion__ = default(int);
            var __SpentTime__ = default(global::System.TimeSpan);
            var __FightId__ = default(long);
            var __RaceRecord__ = default(global::Models.LineGridRace);
            var __Results__ = default(global::System.Collections.Generic.List<global::Models.Msgs.CompetitionModeSettleInfo>);
            var __Quitted__ = default(bool);
            var __TargetUserId__ = default(int);
            var __MapName__ = default(string);
            var __BattleEnded__ = default(bool);

            for (int i = 0; i < length; i++)
            {
                var key = i;

                switch (key)
                {
                    case 0:
                        __WinnerUnion__ = reader.ReadInt32();
                        continue;
                    case 1:
                        __SpentTime__ = formatterResolver.GetFormatterWithVerify<global::System.TimeSpan>().Deserialize(ref reader, options);
                        continue;
                    case 2:
                        __FightId__ = reader.ReadInt64();
                        continue;
                    case 3:
                        __RaceRecord__ = formatterResolver.GetFormatterWithVerify<global::Models.LineGridRace>().Deserialize(ref reader, options);
                        continue;
                    case 4:
                        __Results__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Models.Msgs.CompetitionModeSettleInfo>>().Deserialize(ref reader, options);
                        continue;
                    case 5:
                        __Quitted__ = reader.ReadBoolean();
                        continue;
                    case 6:
                        __TargetUserId__ = reader.ReadInt32();
                        continue;
                    case 7:
                        __MapName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 8:
                        __BattleEnded__ = reader.ReadBoolean();
                        continue;
                    default:
                        // Extra positions from a longer array are skipped whole.
                        reader.Skip();
                        continue;
                }
            }

            // Assignment happens after the loop, so an exception while reading any element leaves
            // no partly built message.
            var __result = new global::Models.Msgs.NotifyCompetitionModeSettleMsg();
            __result.WinnerUnion = __WinnerUnion__;
            __result.SpentTime = __SpentTime__;
            __result.FightId = __FightId__;
            __result.RaceRecord = __RaceRecord__;
            __result.Results = __Results__;
            __result.Quitted = __Quitted__;
            __result.TargetUserId = __TargetUserId__;
            __result.MapName = __MapName__;
            __result.BattleEnded = __BattleEnded__;
            return __result;
        }
    }
}
