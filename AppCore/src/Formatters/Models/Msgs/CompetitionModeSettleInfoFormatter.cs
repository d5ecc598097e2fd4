/*
 * Converts a settlement record of sixteen values to and from a MessagePack array, where each
 * value's position in the array is its identity. Serialize writes the values in a fixed order
 * behind a header of 16. Deserialize reads them back by index into locals and then copies them
 * into a new object, so both methods must keep the same index order. The integers and flags are
 * written directly, while the time, the string and the two nested models are handed to formatters
 * from the options' resolver.
 */
using System;
using System.Buffers;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models.Msgs
{

    public sealed class CompetitionModeSettleInfoFormatter : IMessagePackFormatter<global::Models.Msgs.CompetitionModeSettleInfo>
    {

        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.CompetitionModeSettleInfo value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // The header count must equal the number of writes below. Adding a field means raising
            // this number and appending a matching case in Deserialize at the same index, because
            // inserting one in the middle would shift every later index in stored or sent data.
            writer.WriteArrayHeader(16);
            writer.Write(value.UserId);
            writer.Write(value.Union);
            writer.Write(value.UnionErasedCellsCount);
            writer.Write(value.PersonalErasedCellsCount);
            writer.Write(value.ValidCellsMaxCount);
            writer.Write(value.MaxComboCount);
            writer.Write(value.Score);
            writer.Write(value.Ranking);
            // DivisionExp at index 8 is what sets this layout apart from the fun-mode one, which
            // has no such field, so from index 8 onward the two arrays hold different values at
            // the same positions.
            writer.Write(value.DivisionExp);
            writer.Write(value.CompletedBattle);
            // GetFormatterWithVerify throws if the resolver has no formatter for the type, so the
            // options passed in must resolve TimeSpan, string and both nested model types.
            formatterResolver.GetFormatterWithVerify<global::System.TimeSpan>().Serialize(ref writer, value.SpentTime, options);
            writer.Write(value.Escaped);
            writer.Write(value.UnerasedAllCells);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DroppedBoxDefineName, options);
            formatterResolver.GetFormatterWithVerify<global::Models.PersonalLineGridRace>().Serialize(ref writer, value.PersonalRaceRecord, options);
            formatterResolver.GetFormatterWithVerify<global::Models.PlayerInfo>().Serialize(ref writer, value.PlayerInfo, options);
        }

        public global::Models.Msgs.CompetitionModeSettleInfo Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil in place of the whole array is rejected with an exception instead of yielding
            // null, so this method never returns null.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            // The loop runs to the array length found in the payload, not the 16 written by
            // Serialize. A shorter array leaves later locals at their defaults: a length of 3
            // fills only UserId, Union and UnionErasedCellsCount, leaving Score at 0, SpentTime at
            // zero and DroppedBoxDefineName null.
            var length = reader.ReadArrayHeader();
            var __UserId__ = default(int);
            var __Union__ = default(int);
            var __UnionErasedCellsCount__ = default(int);
            var __PersonalErasedCellsCount__ = default(int);
            var __ValidCellsMaxCount__ = default(int);
            var __MaxComboCount__ = default(int);
            var __Score__ = default(int);
            var __Ranking__ = default(int);
            var __DivisionExp__ = default(int);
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
                        __DivisionExp__ = reader.ReadInt32();
                        break;
                    case 9:
                        __CompletedBattle__ = reader.ReadBoolean();
                        break;
                    case 10:
                        __SpentTime__ = formatterResolver.GetFormatterWithVerify<global::System.TimeSpan>().Deserialize(ref reader, options);
                        break;
                    case 11:
                        __Escaped__ = reader.ReadBoolean();
                        break;
                    case 12:
                        __UnerasedAllCells__ = reader.ReadBoolean();
                        break;
                    case 13:
                        __DroppedBoxDefineName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 14:
                        __PersonalRaceRecord__ = formatterResolver.GetFormatterWithVerify<global::Models.PersonalLineGridRace>().Deserialize(ref reader, options);
                        break;
                    case 15:
                        __PlayerInfo__ = formatterResolver.GetFormatterWithVerify<global::Models.PlayerInfo>().Deserialize(ref reader, options);
                        break;
                    // Index 16 and above are skipped whole, including any nested structure, so a
                    // longer payload still reads. For a length of 18, positions 16 and 17 are
                    // discarded.
                    default:
                        reader.Skip();
                        break;
                }
            }

            // The object is built only after the whole array has been consumed, so the reader
            // already stands past this value's last element.
            var ____result = new global::Models.Msgs.CompetitionModeSettleInfo();
            ____result.UserId = __UserId__;
            ____result.Union = __Union__;
            ____result.UnionErasedCellsCount = __UnionErasedCellsCount__;
            ____result.PersonalErasedCellsCount = __PersonalErasedCellsCount__;
            ____result.ValidCellsMaxCount = __ValidCellsMaxCount__;
            ____result.MaxComboCount = __MaxComboCount__;
            ____result.Score = __Score__;
            ____result.Ranking = __Ranking__;
            ____result.DivisionExp = __DivisionExp__;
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
