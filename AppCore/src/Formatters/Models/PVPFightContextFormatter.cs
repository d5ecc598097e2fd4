/*
 * Converts PVPFightContext objects to and from a 15-element MessagePack array in which each
 * property is identified by its position, with a null object written and read as nil. Serialize
 * writes numbers and flags directly, and passes the strings, Sex and the skill dictionary to
 * formatters from options.Resolver. Deserialize reads the array length, fills one local per index,
 * skips any index past 14, and assigns all the locals to a new object at the end. Indices 0 to 6
 * hold the same types as in PVEFightContextFormatter; from index 7 on, the two layouts differ.
 */
using System;
using MessagePack;
using MessagePack.Formatters;
using Models;

namespace AppCore.Formatters.Models
{
    public sealed class PVPFightContextFormatter : IMessagePackFormatter<PVPFightContext>
    {
        public void Serialize(ref MessagePackWriter writer, PVPFightContext value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var formatterResolver = options.Resolver;
            // Must equal the 15 writes below; HeadFrame, written last, is index 14.
            writer.WriteArrayHeader(15);
            writer.Write(value.SyncId);
            writer.Write(value.UserId);
            writer.Write(value.Union);
            writer.Write(value.MaxComboCount);
            writer.Write(value.ComboCount);
            formatterResolver.GetFormatterWithVerify<global::Common.LongKeySyncDictionary<global::Models.PropsSkillStatus>>().Serialize(ref writer, value.PropsSkillsStatus, options);
            writer.Write(value.SilenceDurationMs);
            // Nickname and HeadIcon, at indices 7 and 8, go through the resolver's string
            // formatter, which writes nil for null.
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Nickname, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.HeadIcon, options);
            // Sex is written by the resolver's formatter for that type rather than by a direct
            // writer call, so its form in the data depends on that formatter.
            formatterResolver.GetFormatterWithVerify<Sex>().Serialize(ref writer, value.Sex, options);
            writer.Write(value.Score);
            writer.Write(value.DivisionExp);
            writer.Write(value.CompletedBattle);
            writer.Write(value.BattleEnded);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.HeadFrame, options);
        }

        public PVPFightContext Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            var formatterResolver = options.Resolver;
            // The length bounds the loop. A 14-element array leaves HeadFrame null, and a
            // 16-element one has its last element skipped.
            var length = reader.ReadArrayHeader();
            var __SyncId__ = default(long);
            var __UserId__ = default(Int32);
            var __Union__ = default(Int32);
            var __MaxComboCount__ = default(Int32);
            var __ComboCount__ = default(Int32);
            var __PropsSkillsStatus__ = default(global::Common.LongKeySyncDictionary<global::Models.PropsSkillStatus>);
            var __SilenceDurationMs__ = default(Double);
            var __Nickname__ = default(String);
            var __HeadIcon__ = default(String);
            var __Sex__ = default(Sex);
            var __Score__ = default(Int32);
            var __DivisionExp__ = default(Int32);
            var __CompletedBattle__ = default(Boolean);
            var __BattleEnded__ = default(Boolean);
            var __HeadFrame__ = default(String);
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
                        __Nickname__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 8:
                        __HeadIcon__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 9:
                        // Read through the resolver's Sex formatter, the counterpart of the write
                        // at index 9.
                        __Sex__ = formatterResolver.GetFormatterWithVerify<Sex>().Deserialize(ref reader, options);
                        continue;
                    case 10:
                        __Score__ = reader.ReadInt32();
                        continue;
                    case 11:
                        __DivisionExp__ = reader.ReadInt32();
                        continue;
                    case 12:
                        __CompletedBattle__ = reader.ReadBoolean();
                        continue;
                    case 13:
                        __BattleEnded__ = reader.ReadBoolean();
                        continue;
                    case 14:
                        __HeadFrame__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    // Skip consumes the whole element, nested arrays and maps included, so the
                    // reader ends just after this object.
                    default:
                        reader.Skip();
                        continue;
                }
            }

            // Assigned only after every element is read, so a missing index leaves its property at
            // the type default.
            var ____result = new PVPFightContext();
            ____result.SyncId = __SyncId__;
            ____result.UserId = __UserId__;
            ____result.Union = __Union__;
            ____result.MaxComboCount = __MaxComboCount__;
            ____result.ComboCount = __ComboCount__;
            ____result.PropsSkillsStatus = __PropsSkillsStatus__;
            ____result.SilenceDurationMs = __SilenceDurationMs__;
            ____result.Nickname = __Nickname__;
            ____result.HeadIcon = __HeadIcon__;
            ____result.Sex = __Sex__;
            ____result.Score = __Score__;
            ____result.DivisionExp = __DivisionExp__;
            ____result.CompletedBattle = __CompletedBattle__;
            ____result.BattleEnded = __BattleEnded__;
            ____result.HeadFrame = __HeadFrame__;
            return ____result;
        }
    }
}
