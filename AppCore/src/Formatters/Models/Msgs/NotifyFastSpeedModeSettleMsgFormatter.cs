/*
 * Converts a NotifyFastSpeedModeSettleMsg to and from a nine-element MessagePack array keyed by
 * position. The winning Union sits at 0, SpentTime at 1, FightId at 2, RaceRecord at 3 and the
 * FastSpeedModeSettleInfo Results list at 4, followed by Quitted, TargetUserId, MapName and
 * BattleEnded. Serialize emits them in that order, while Deserialize walks the array, stores each
 * element in a local by its index and builds the message afterwards. Nested values use formatters
 * from options.Resolver, and the list's entries are encoded by the resolver's formatter for
 * FastSpeedModeSettleInfo, of which FastSpeedModeSettleInfoFormatter above is one.
 */
using System;
using System.Collections.Generic;
using MessagePack;
using Models;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class NotifyFastSpeedModeSettleMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.NotifyFastSpeedModeSettleMsg>
    {

        public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Msgs.NotifyFastSpeedModeSettleMsg value, global::MessagePack.MessagePackSerializerOptions options)
        {
            global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
            // This count must be raised whenever a field is appended. The new field must also go
            // last so older readers skip it.
            writer.WriteArrayHeader(9);
            writer.Write(value.WinnerUnion);
            // SpentTime is encoded by the resolver's TimeSpan formatter, so the read at position 1
            // must use the same type.
            formatterResolver.GetFormatterWithVerify<global::System.TimeSpan>().Serialize(ref writer, value.SpentTime, options);
            writer.Write(value.FightId);
            formatterResolver.GetFormatterWithVerify<global::Models.LineGridRace>().Serialize(ref writer, value.RaceRecord, options);
            formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Models.Msgs.FastSpeedModeSettleInfo>>().Serialize(ref writer, value.Results, options);
            writer.Write(value.Quitted);
            writer.Write(value.TargetUserId);
            // MapName is written through the string formatter, which encodes null as nil.
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.MapName, options);
            writer.Write(value.BattleEnded);
        }

        public global::Models.Msgs.NotifyFastSpeedModeSettleMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                // Nil input throws rather than producing a null message.
                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            // The length comes from the data, not from nine: an older 7-element array leaves
            // MapName null and BattleEnded false.
            var length = reader.ReadArrayHeader();
            var __WinnerUnion__ = default(int);
            var __SpentTime__ = default(global::System.TimeSpan);
            var __FightId__ = default(long);
            var __RaceRecord__ = default(global::Models.LineGridRace);
            var __Results__ = default(global::System.Collections.Generic.List<global::Models.Msgs.FastSpeedModeSettleInfo>);
            var __Quitted__ = default(bool);
            var __TargetUserId__ = default(int);
            var __MapName__ = default(string);
            var __BattleEnded__ = default(bool);

            for (int i = 0; i < length; i++)
            {
                // The array index doubles as the field key.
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
                        // A nil at this position comes back as a null Results list through the
                        // collection formatter.
                        __Results__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Models.Msgs.FastSpeedModeSettleInfo>>().Deserialize(ref reader, options);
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
                        // Unknown trailing positions are skipped whole.
                        reader.Skip();
                        continue;
                }
            }

            // The message is created once all positions are read and is then filled from the
            // locals.
            var __result = new global::Models.Msgs.NotifyFastSpeedModeSettleMsg();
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
