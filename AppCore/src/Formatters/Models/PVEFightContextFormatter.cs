/*
 * Converts PVEFightContext objects to and from a 17-element MessagePack array in which each
 * property is identified by its position, not its name. A null object is written and read as a
 * single nil. Serialize writes the header and then the properties in a fixed order. Deserialize
 * reads the header, loads each element by index into a local, and only then builds the object. The
 * two methods share nothing but that index order, so the value written at each position must be
 * read by the case with the same number.
 */
using System;
using MessagePack;
using MessagePack.Formatters;
using Models;

namespace AppCore.Formatters.Models
{
    /// <summary>
    /// Has no fields, so it keeps no state between calls; everything it uses comes through the
    /// writer, reader and options.
    /// </summary>
    public sealed class PVEFightContextFormatter : IMessagePackFormatter<PVEFightContext>
    {
        public void Serialize(ref MessagePackWriter writer, PVEFightContext value, MessagePackSerializerOptions options)
        {
            // A null object is written as one nil token instead of an array, and Deserialize turns
            // that token back into null through TryReadNil.
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var formatterResolver = options.Resolver;
            // This count must equal the number of values written below. If a property is added
            // without raising 17, a reader would take the extra value as the start of the next
            // item in the stream.
            writer.WriteArrayHeader(17);
            writer.Write(value.SyncId);
            writer.Write(value.UserId);
            writer.Write(value.Union);
            writer.Write(value.MaxComboCount);
            writer.Write(value.ComboCount);
            // Index 5. GetFormatterWithVerify requires a formatter for this dictionary type in the
            // resolver, so serializing fails if none is registered.
            formatterResolver.GetFormatterWithVerify<global::Common.LongKeySyncDictionary<global::Models.PropsSkillStatus>>().Serialize(ref writer, value.PropsSkillsStatus, options);
            writer.Write(value.SilenceDurationMs);
            writer.Write(value.Score);
            writer.Write(value.MaxHP);
            writer.Write(value.HP);
            writer.Write(value.CompletedBattle);
            writer.Write(value.BattleEnded);
            // Index 12, read back by case 12. Indices 0 to 6 carry the same types in the same
            // order as in PVPFightContextFormatter; the positions after that differ.
            formatterResolver.GetFormatterWithVerify<global::Common.StrKeySyncDictionary<global::Models.PveTargetCompletion>>().Serialize(ref writer, value.TargetCellsCompleteCount, options);
            writer.Write(value.CanUseBomb);
            writer.Write(value.LastBombScoreThreshold);
            writer.Write(value.NextBombScoreThreshold);
            writer.Write(value.UseZhaDanJiaSu);
        }

        public PVEFightContext Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // TryReadNil consumes the token only when it is nil; otherwise the reader stays on the
            // array header.
            if (reader.TryReadNil())
            {
                return null;
            }

            var formatterResolver = options.Resolver;
            // The stored length, not 17, bounds the loop, so arrays written with fewer or more
            // elements can still be read.
            var length = reader.ReadArrayHeader();
            // Each local starts at its type's default, and a property keeps that value when the
            // array ends before its index. With a length of 12, for example,
            // TargetCellsCompleteCount stays null, CanUseBomb and UseZhaDanJiaSu stay false, and
            // both thresholds stay 0.
            var __SyncId__ = default(long);
            var __UserId__ = default(Int32);
            var __Union__ = default(Int32);
            var __MaxComboCount__ = default(Int32);
            var __ComboCount__ = default(Int32);
            var __PropsSkillsStatus__ = default(global::Common.LongKeySyncDictionary<global::Models.PropsSkillStatus>);
            var __SilenceDurationMs__ = default(Double);
            var __Score__ = default(Int32);
            var __MaxHP__ = default(Int32);
            var __HP__ = default(Int32);
            var __CompletedBattle__ = default(Boolean);
            var __BattleEnded__ = default(Boolean);
            var __TargetCellsCompleteCount__ = default(global::Common.StrKeySyncDictionary<global::Models.PveTargetCompletion>);
            var __CanUseBomb__ = default(Boolean);
            var __LastBombScoreThreshold__ = default(Int32);
            var __NextBombScoreThreshold__ = default(Int32);
            var __UseZhaDanJiaSu__ = default(Boolean);
            // Each case number must match the position of the same property in Serialize.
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
                        __Union__ = reader.ReadInt32();
                        continue;
                    case 3:
                        __MaxComboCount__ = reader.ReadInt32();
                        continue;
                    case 4:
                        __ComboCount__ = reader.ReadInt32();
                        continue;
                    case 5:
                        __PropsSkillsStatus__ = formatterResolver.GetFormatterWithVerify<global::Common.LongKeySyncDictionary<global::Models.PropsSkillStatus>>().Deserialize(ref reader, options);
                        continue;
                    case 6:
                        __SilenceDurationMs__ = reader.ReadDouble();
                        continue;
                    case 7:
                        __Score__ = reader.ReadInt32();
                        continue;
                    case 8:
                        __MaxHP__ = reader.ReadInt32();
                        continue;
                    case 9:
                        __HP__ = reader.ReadInt32();
                        continue;
                    case 10:
                        __CompletedBattle__ = reader.ReadBoolean();
                        continue;
                    case 11:
                        __BattleEnded__ = reader.ReadBoolean();
                        continue;
                    case 12:
                        __TargetCellsCompleteCount__ = formatterResolver.GetFormatterWithVerify<global::Common.StrKeySyncDictionary<global::Models.PveTargetCompletion>>().Deserialize(ref reader, options);
                        continue;
                    case 13:
                        __CanUseBomb__ = reader.ReadBoolean();
                        continue;
                    case 14:
                        __LastBombScoreThreshold__ = reader.ReadInt32();
                        continue;
                    case 15:
                        __NextBombScoreThreshold__ = reader.ReadInt32();
                        continue;
                    case 16:
                        __UseZhaDanJiaSu__ = reader.ReadBoolean();
                        continue;
                    // Elements past index 16 are skipped whole. An array of 19, for example, still
                    // yields its first 17 values and leaves the reader at the next item.
                    default:
                        reader.Skip();
                        continue;
                }
            }

            // The object is built only after the whole array has been consumed, so it needs a
            // public parameterless constructor and settable properties.
            var ____result = new PVEFightContext();
            ____result.SyncId = __SyncId__;
            ____result.UserId = __UserId__;
            ____result.Union = __Union__;
            ____result.MaxComboCount = __MaxComboCount__;
            ____result.ComboCount = __ComboCount__;
            ____result.PropsSkillsStatus = __PropsSkillsStatus__;
            ____result.SilenceDurationMs = __SilenceDurationMs__;
            ____result.Score = __Score__;
            ____result.MaxHP = __MaxHP__;
            ____result.HP = __HP__;
            ____result.CompletedBattle = __CompletedBattle__;
            ____result.BattleEnded = __BattleEnded__;
            ____result.TargetCellsCompleteCount = __TargetCellsCompleteCount__;
            ____result.CanUseBomb = __CanUseBomb__;
            ____result.LastBombScoreThreshold = __LastBombScoreThreshold__;
            ____result.NextBombScoreThreshold = __NextBombScoreThreshold__;
            ____result.UseZhaDanJiaSu = __UseZhaDanJiaSu__;
            return ____result;
        }
    }
}
