/*
 * Converts a fun-mode end-of-battle message of nine values to and from a MessagePack array keyed
 * by position. Besides its own integers, flags and map name, it nests a race record and a list of
 * per-player settlement records. Both are written and read through formatters from the options'
 * resolver, so a payload is readable only when the resolver supplies formatters for LineGridRace
 * and List<FunModeSettleInfo>. Deserialize fills locals by index and then assigns all of them to a
 * new message.
 */
using System;
using System.Buffers;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models.Msgs
{

    public sealed class NotifyFunModeSettleMsgFormatter : IMessagePackFormatter<global::Models.Msgs.NotifyFunModeSettleMsg>
    {

        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.NotifyFunModeSettleMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(9);
            writer.Write(value.WinnerUnion);
            formatterResolver.GetFormatterWithVerify<global::System.TimeSpan>().Serialize(ref writer, value.SpentTime, options);
            writer.Write(value.FightId);
            formatterResolver.GetFormatterWithVerify<global::Models.LineGridRace>().Serialize(ref writer, value.RaceRecord, options);
            // Each result is encoded as its own element inside this array. With the
            // fifteen-element settle-info formatter, a list of three results becomes an inner
            // array holding three arrays of fifteen elements each.
            formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Models.Msgs.FunModeSettleInfo>>().Serialize(ref writer, value.Results, options);
            writer.Write(value.Quitted);
            writer.Write(value.TargetUserId);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.MapName, options);
            // BattleEnded is the last element. New fields belong after it at index 9, so that
            // readers without them skip those fields through the default case.
            writer.Write(value.BattleEnded);
        }

        public global::Models.Msgs.NotifyFunModeSettleMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            // The payload's length sets how far decoding goes. An array of 5 yields WinnerUnion
            // through Results, while Quitted and BattleEnded stay false, TargetUserId stays 0 and
            // MapName stays null.
            var length = reader.ReadArrayHeader();
            var __WinnerUnion__ = default(int);
            var __SpentTime__ = default(global::System.TimeSpan);
            var __FightId__ = default(long);
            var __RaceRecord__ = default(global::Models.LineGridRace);
            var __Results__ = default(global::System.Collections.Generic.List<global::Models.Msgs.FunModeSettleInfo>);
            var __Quitted__ = default(bool);
            var __TargetUserId__ = default(int);
            var __MapName__ = default(string);
            var __BattleEnded__ = default(bool);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __WinnerUnion__ = reader.ReadInt32();
                        break;
                    case 1:
                        __SpentTime__ = formatterResolver.GetFormatterWithVerify<global::System.TimeSpan>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        __FightId__ = reader.ReadInt64();
                        break;
                    case 3:
                        __RaceRecord__ = formatterResolver.GetFormatterWithVerify<global::Models.LineGridRace>().Deserialize(ref reader, options);
                        break;
                    case 4:
                        __Results__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Models.Msgs.FunModeSettleInfo>>().Deserialize(ref reader, options);
                        break;
                    case 5:
                        __Quitted__ = reader.ReadBoolean();
                        break;
                    case 6:
                        __TargetUserId__ = reader.ReadInt32();
                        break;
                    case 7:
                        __MapName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 8:
                        __BattleEnded__ = reader.ReadBoolean();
                        break;
                    // Elements past index 8 are skipped whole, including any nested arrays or
                    // maps.
                    default:
                        reader.Skip();
                        break;
                }
            }

            // Properties are assigned only after the loop, so a throw partway through, such as a
            // missing formatter for a nested type, produces no partly filled message.
            var ____result = new global::Models.Msgs.NotifyFunModeSettleMsg();
            ____result.WinnerUnion = __WinnerUnion__;
            ____result.SpentTime = __SpentTime__;
            ____result.FightId = __FightId__;
            ____result.RaceRecord = __RaceRecord__;
            ____result.Results = __Results__;
            ____result.Quitted = __Quitted__;
            ____result.TargetUserId = __TargetUserId__;
            ____result.MapName = __MapName__;
            ____result.BattleEnded = __BattleEnded__;
            return ____result;
        }
    }

}
