/*
 * Converts FightResult objects to and from a 21-element MessagePack array. Each property has a
 * fixed position, and position 14 carries nil with no property behind it. Integers and flags are
 * written directly, while the props dictionary, the TimeSpan, the box name and the drop list use
 * formatters from the resolver in the options. Deserialize reads each position into a local, skips
 * position 14 and any position it does not know, and then assigns all twenty properties to a new
 * FightResult. Nil on the wire means a null result.
 */
using System;
using System.Collections.Generic;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class FightResultFormatter : IMessagePackFormatter<global::Models.FightResult>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.FightResult value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var formatterResolver = options.Resolver;
            // Twenty-one values follow: twenty properties plus the nil at position 14. The count
            // and the case numbers in Deserialize must change together.
            writer.WriteArrayHeader(21);
            writer.Write(value.UserId);
            writer.Write(value.Union);
            writer.Write(value.UnerasedCellsCount);
            writer.Write(value.PersonalErasedCellsCount);
            writer.Write(value.UnionErasedCellsCount);
            writer.Write(value.PersonalMaxComboCount);
            writer.Write(value.Score);
            writer.Write(value.Ranking);
            writer.Write(value.UnionRanking);
            writer.Write(value.Quitted);
            writer.Write(value.IsWin);
            // StarsEvaluation is a short. Write uses the smallest integer encoding, and
            // Deserialize reads it back with ReadInt16.
            writer.Write(value.StarsEvaluation);
            writer.Write(value.UsingPropsTimes);
            // Position 13 is the dictionary of prop names to integers. A null dictionary is
            // written as nil and read back as null.
            formatterResolver.GetFormatterWithVerify<System.Collections.Generic.Dictionary<string, int>>().Serialize(ref writer, value.UsingPropses, options);
            // Position 14 holds no property. The nil keeps CompletedBattle and the later
            // properties at positions 15 to 20.
            writer.WriteNil();
            writer.Write(value.CompletedBattle);
            // SpentTime goes through the resolver's TimeSpan formatter, so its wire form follows
            // the options passed in.
            formatterResolver.GetFormatterWithVerify<System.TimeSpan>().Serialize(ref writer, value.SpentTime, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DroppedBoxDefineName, options);
            writer.Write(value.PassiveCount);
            writer.Write(value.ExtraPassCoin);
            // Position 20 is the last value, the list of drop results encoded through the
            // resolver.
            formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.DropResult>>().Serialize(ref writer, value.PveDropResults, options);
        }

        public global::Models.FightResult Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            var formatterResolver = options.Resolver;
            // The length bounds the loop. A 14-element array fills positions 0 to 13 and leaves
            // CompletedBattle false, SpentTime zero and the references null.
            var length = reader.ReadArrayHeader();
            var __UserId__ = default(int);
            var __Union__ = default(int);
            var __UnerasedCellsCount__ = default(int);
            var __PersonalErasedCellsCount__ = default(int);
            var __UnionErasedCellsCount__ = default(int);
            var __PersonalMaxComboCount__ = default(int);
            var __Score__ = default(int);
            var __Ranking__ = default(int);
            var __UnionRanking__ = default(int);
            var __Quitted__ = default(bool);
            var __IsWin__ = default(bool);
            var __StarsEvaluation__ = default(short);
            var __UsingPropsTimes__ = default(int);
            var __UsingPropses__ = default(System.Collections.Generic.Dictionary<string, int>);
            var __CompletedBattle__ = default(bool);
            var __SpentTime__ = default(System.TimeSpan);
            var __DroppedBoxDefineName__ = default(string);
            var __PassiveCount__ = default(int);
            var __ExtraPassCoin__ = default(int);
            var __PveDropResults__ = default(System.Collections.Generic.List<global::Models.DropResult>);

            for (int i = 0; i < length; i++)
            {
                var key = i;
                switch (key)
                {
                    case 0:
                        __UserId__ = reader.ReadInt32();
                        break;
                    case 1:
                        __Union__ = reader.ReadInt32();
                        break;
                    case 2:
                        __UnerasedCellsCount__ = reader.ReadInt32();
                        break;
                    case 3:
                        __PersonalErasedCellsCount__ = reader.ReadInt32();
                        break;
                    case 4:
                        __UnionErasedCellsCount__ = reader.ReadInt32();
                        break;
                    case 5:
                        __PersonalMaxComboCount__ = reader.ReadInt32();
                        break;
                    case 6:
                        __Score__ = reader.ReadInt32();
                        break;
                    case 7:
                        __Ranking__ = reader.ReadInt32();
                        break;
                    case 8:
                        __UnionRanking__ = reader.ReadInt32();
                        break;
                    case 9:
                        __Quitted__ = reader.ReadBoolean();
                        break;
                    case 10:
                        __IsWin__ = reader.ReadBoolean();
                        break;
                    case 11:
                        __StarsEvaluation__ = reader.ReadInt16();
                        break;
                    case 12:
                        __UsingPropsTimes__ = reader.ReadInt32();
                        break;
                    case 13:
                        __UsingPropses__ = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.Dictionary<string, int>>().Deserialize(ref reader, options);
                        break;
                    // There is no case 14, so the nil written at that position reaches the default
                    // branch and is skipped.
                    case 15:
                        __CompletedBattle__ = reader.ReadBoolean();
                        break;
                    case 16:
                        __SpentTime__ = formatterResolver.GetFormatterWithVerify<System.TimeSpan>().Deserialize(ref reader, options);
                        break;
                    case 17:
                        __DroppedBoxDefineName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 18:
                        __PassiveCount__ = reader.ReadInt32();
                        break;
                    case 19:
                        __ExtraPassCoin__ = reader.ReadInt32();
                        break;
                    case 20:
                        __PveDropResults__ = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.DropResult>>().Deserialize(ref reader, options);
                        break;
                    // Handles position 14 and anything from 21 upward, consuming each element
                    // whole.
                    default:
                        reader.Skip();
                        break;
                }
            }

            // All twenty properties are assigned, including those whose positions were missing,
            // which then get their type defaults.
            var ____result = new global::Models.FightResult();
            ____result.UserId = __UserId__;
            ____result.Union = __Union__;
            ____result.UnerasedCellsCount = __UnerasedCellsCount__;
            ____result.PersonalErasedCellsCount = __PersonalErasedCellsCount__;
            ____result.UnionErasedCellsCount = __UnionErasedCellsCount__;
            ____result.PersonalMaxComboCount = __PersonalMaxComboCount__;
            ____result.Score = __Score__;
            ____result.Ranking = __Ranking__;
            ____result.UnionRanking = __UnionRanking__;
            ____result.Quitted = __Quitted__;
            ____result.IsWin = __IsWin__;
            ____result.StarsEvaluation = __StarsEvaluation__;
            ____result.UsingPropsTimes = __UsingPropsTimes__;
            ____result.UsingPropses = __UsingPropses__;
            ____result.CompletedBattle = __CompletedBattle__;
            ____result.SpentTime = __SpentTime__;
            ____result.DroppedBoxDefineName = __DroppedBoxDefineName__;
            ____result.PassiveCount = __PassiveCount__;
            ____result.ExtraPassCoin = __ExtraPassCoin__;
            ____result.PveDropResults = __PveDropResults__;
            return ____result;
        }
    }
}
