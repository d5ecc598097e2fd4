/*
 * Converts a RoomModeSettleInfo to and from a fifteen-element MessagePack array whose positions
 * are the field keys. The order and types match FastSpeedModeSettleInfoFormatter. The integers
 * UserId through Ranking occupy positions 0 to 7, and CompletedBattle, Escaped and
 * UnerasedAllCells are the booleans at 8, 10 and 11. SpentTime, DroppedBoxDefineName,
 * PersonalRaceRecord and PlayerInfo go through formatters from options.Resolver. Deserialize
 * gathers every element into a local before creating the object, and its switch must list exactly
 * the positions Serialize writes.
 */
using System;
using MessagePack;
using Models;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class RoomModeSettleInfoFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.RoomModeSettleInfo>
    {

        /// <summary>
        /// Expects a non-null value. Moving or inserting a field here shifts every later position
        /// and breaks data written with the current order.
        /// </summary>
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Msgs.RoomModeSettleInfo value, global::MessagePack.MessagePackSerializerOptions options)
        {
            global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
            // Fifteen matches the writes below; a new field needs a count of sixteen and position
            // 15.
            writer.WriteArrayHeader(15);
            writer.Write(value.UserId);
            writer.Write(value.Union);
            writer.Write(value.UnionErasedCellsCount);
            writer.Write(value.PersonalErasedCellsCount);
            writer.Write(value.ValidCellsMaxCount);
            writer.Write(value.MaxComboCount);
            writer.Write(value.Score);
            writer.Write(value.Ranking);
            writer.Write(value.CompletedBattle);
            // SpentTime sits between two booleans at position 9 and is encoded by whatever
            // TimeSpan formatter the resolver returns.
            formatterResolver.GetFormatterWithVerify<global::System.TimeSpan>().Serialize(ref writer, value.SpentTime, options);
            writer.Write(value.Escaped);
            writer.Write(value.UnerasedAllCells);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DroppedBoxDefineName, options);
            // PersonalRaceRecord and PlayerInfo go through GetFormatterWithVerify, which throws if
            // the resolver has no formatter for the type.
            formatterResolver.GetFormatterWithVerify<global::Models.PersonalLineGridRace>().Serialize(ref writer, value.PersonalRaceRecord, options);
            formatterResolver.GetFormatterWithVerify<global::Models.PlayerInfo>().Serialize(ref writer, value.PlayerInfo, options);
        }

        public global::Models.Msgs.RoomModeSettleInfo Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
        {
            // A nil where the array should begin is rejected with an exception.
            if (reader.TryReadNil())
            {
                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            // The data decides how many positions are read. With 9 elements, SpentTime stays
            // TimeSpan.Zero, Escaped and UnerasedAllCells stay false, and the last three fields
            // keep their defaults.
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
                // The key equals the array index, so no field names are stored.
                var key = i;

                switch (key)
                {
                    case 0:
                        __UserId__ = reader.ReadInt32();
                        // ReadInt32 throws if the integer does not fit in 32 bits.
                        continue;
                    case 1:
                        __Union__ = reader.ReadInt32();
                        continue;
                    case 2:
                        __UnionErasedCellsCount__ = reader.ReadInt32();
                        continue;
                    case 3:
                        __PersonalErasedCellsCount__ = reader.ReadInt32();
                        continue;
                    case 4:
                        __ValidCellsMaxCount__ = reader.ReadInt32();
                        continue;
                    case 5:
                        __MaxComboCount__ = reader.ReadInt32();
                        continue;
                    case 6:
                        __Score__ = reader.ReadInt32();
                        continue;
                    case 7:
                        __Ranking__ = reader.ReadInt32();
                        continue;
                    case 8:
                        // ReadBoolean throws if the element at position 8 is not a boolean, which
                        // catches a shifted layout where an integer now sits here.
                        __CompletedBattle__ = reader.ReadBoolean();
                        continue;
                    case 9:
                        __SpentTime__ = formatterResolver.GetFormatterWithVerify<global::System.TimeSpan>().Deserialize(ref reader, options);
                        continue;
                    case 10:
                        __Escaped__ = reader.ReadBoolean();
                        continue;
                    case 11:
                        __UnerasedAllCells__ = reader.ReadBoolean();
                        continue;
                    case 12:
                        // The string formatter returns null for a nil element.
                        __DroppedBoxDefineName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 13:
                        __PersonalRaceRecord__ = formatterResolver.GetFormatterWithVerify<global::Models.PersonalLineGridRace>().Deserialize(ref reader, options);
                        continue;
                    case 14:
                        __PlayerInfo__ = formatterResolver.GetFormatterWithVerify<global::Models.PlayerInfo>().Deserialize(ref reader, options);
                        continue;
                    default:
                        // Positions beyond 14 are skipped whole, so the reader finishes at the end
                        // of this array.
                        reader.Skip();
                        continue;
                }
            }

            // Creating the object last means an exception during any read leaves nothing partly
            // filled.
            var __result = new global::Models.Msgs.RoomModeSettleInfo();
            __result.UserId = __UserId__;
            __result.Union = __Union__;
            __result.UnionErasedCellsCount = __UnionErasedCellsCount__;
            __result.PersonalErasedCellsCount = __PersonalErasedCellsCount__;
            __result.ValidCellsMaxCount = __ValidCellsMaxCount__;
            __result.MaxComboCount = __MaxComboCount__;
            __result.Score = __Score__;
            __result.Ranking = __Ranking__;
            __result.CompletedBattle = __CompletedBattle__;
            __result.SpentTime = __SpentTime__;
            __result.Escaped = __Escaped__;
            __result.UnerasedAllCells = __UnerasedAllCells__;
            __result.DroppedBoxDefineName = __DroppedBoxDefineName__;
            __result.PersonalRaceRecord = __PersonalRaceRecord__;
            __result.PlayerInfo = __PlayerInfo__;
            return __result;
        }
    }
}
