/*
 * Converts a per-player settlement record of fifteen values to and from a MessagePack array keyed
 * by position. Serialize writes the header and then each value in a fixed order, handing the time,
 * the string and the two nested models to formatters from the options' resolver. Deserialize reads
 * the declared number of elements into locals, leaves absent ones at their defaults, and then
 * copies all of them into a new object. The layout matches the competition-mode record except that
 * it lacks DivisionExp, so from index 8 on the two arrays hold different values at the same
 * positions.
 */
using System;
using System.Buffers;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models.Msgs
{

    public sealed class FunModeSettleInfoFormatter : IMessagePackFormatter<global::Models.Msgs.FunModeSettleInfo>
    {

        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.FunModeSettleInfo value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // Fifteen must match the count of writes below. The header and the writes have to
            // change together, or readers will misalign every following value in the stream.
            writer.WriteArrayHeader(15);
            writer.Write(value.UserId);
            writer.Write(value.Union);
            writer.Write(value.UnionErasedCellsCount);
            writer.Write(value.PersonalErasedCellsCount);
            writer.Write(value.ValidCellsMaxCount);
            writer.Write(value.MaxComboCount);
            writer.Write(value.Score);
            writer.Write(value.Ranking);
            // CompletedBattle sits at index 8, where the competition-mode formatter calls
            // ReadInt32. Decoding a fun-mode array with that formatter would therefore throw on
            // this boolean.
            writer.Write(value.CompletedBattle);
            formatterResolver.GetFormatterWithVerify<global::System.TimeSpan>().Serialize(ref writer, value.SpentTime, options);
            writer.Write(value.Escaped);
            writer.Write(value.UnerasedAllCells);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DroppedBoxDefineName, options);
            formatterResolver.GetFormatterWithVerify<global::Models.PersonalLineGridRace>().Serialize(ref writer, value.PersonalRaceRecord, options);
            formatterResolver.GetFormatterWithVerify<global::Models.PlayerInfo>().Serialize(ref writer, value.PlayerInfo, options);
        }

        public global::Models.Msgs.FunModeSettleInfo Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil for the whole record throws instead of returning null.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            // The loop bound comes from the payload. With a length of 9, indices 0 to 8 fill the
            // eight integers and CompletedBattle, while SpentTime stays TimeSpan.Zero,
            // DroppedBoxDefineName stays null and the two nested models keep their default.
            var length = reader.ReadArrayHeader();
            var __UserId__ = default(int);
            var __Union__ = default(int);
            var __UnionErasedCellsCount__ = default(int);
            var __PersonalErasedCellsCount__ = default(int);
            var __ValidCellsMaxCount__ = default(int);
            var __MaxComboCount__ = default(int);
            var __Score__ = default(int);
            var __Ranking__ = default(int);
            var __CompletedBattle__ = default(bool);
            var __SpentTime__ = default(global::System.TimeSpan);
            var __Escaped__ = default(bool);
            var __UnerasedAllCells__ = default(bool);
            var __DroppedBoxDefineName__ = default(string);
            var __PersonalRaceRecord__ = default(global::Models.PersonalLineGridRace);
            var __PlayerInfo__ = default(global::Models.PlayerInfo);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // ReadInt32 throws if the stored integer does not fit in 32 bits, rather
                        // than truncating it.
                        __UserId__ = reader.ReadInt32();
                        break;
                    case 1:
                        __Union__ = reader.ReadInt32();
                        break;
                    case 2:
                        __UnionErasedCellsCount__ = reader.ReadInt32();
                        break;
                    case 3:
                        __PersonalErasedCellsCount__ = reader.ReadInt32();
                        break;
                    case 4:
                        __ValidCellsMaxCount__ = reader.ReadInt32();
                        break;
                    case 5:
                        __MaxComboCount__ = reader.ReadInt32();
                        break;
                    case 6:
                        __Score__ = reader.ReadInt32();
                        break;
                    case 7:
                        __Ranking__ = reader.ReadInt32();
                        break;
                    case 8:
                        __CompletedBattle__ = reader.ReadBoolean();
                        break;
                    case 9:
                        __SpentTime__ = formatterResolver.GetFormatterWithVerify<global::System.TimeSpan>().Deserialize(ref reader, options);
                        break;
                    case 10:
                        __Escaped__ = reader.ReadBoolean();
                        break;
                    case 11:
                        __UnerasedAllCells__ = reader.ReadBoolean();
                        break;
                    case 12:
                        __DroppedBoxDefineName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 13:
                        __PersonalRaceRecord__ = formatterResolver.GetFormatterWithVerify<global::Models.PersonalLineGridRace>().Deserialize(ref reader, options);
                        break;
                    case 14:
                        __PlayerInfo__ = formatterResolver.GetFormatterWithVerify<global::Models.PlayerInfo>().Deserialize(ref reader, options);
                        break;
                    // Extra trailing elements from a writer with more fields are skipped whole, so
                    // the reader ends after this record.
                    default:
                        reader.Skip();
                        break;
                }
            }

            // All fifteen properties are assigned, including the defaults for missing indices, so
            // any value the constructor might set for them is overwritten.
            var ____result = new global::Models.Msgs.FunModeSettleInfo();
            ____result.UserId = __UserId__;
            ____result.Union = __Union__;
            ____result.UnionErasedCellsCount = __UnionErasedCellsCount__;
            ____result.PersonalErasedCellsCount = __PersonalErasedCellsCount__;
            ____result.ValidCellsMaxCount = __ValidCellsMaxCount__;
            ____result.MaxComboCount = __MaxComboCount__;
            ____result.Score = __Score__;
            ____result.Ranking = __Ranking__;
            ____result.CompletedBattle = __CompletedBattle__;
            ____result.SpentTime = __SpentTime__;
            ____result.Escaped = __Escaped__;
            ____result.UnerasedAllCells = __UnerasedAllCells__;
            ____result.DroppedBoxDefineName = __DroppedBoxDefineName__;
            ____result.PersonalRaceRecord = __PersonalRaceRecord__;
            ____result.PlayerInfo = __PlayerInfo__;
            return ____result;
        }
    }

}
