/*
 * Converts a ContestSettleInfo to and from a ten-element MessagePack array in which each field is
 * identified only by its position. Serialize writes the seven integer fields first, then
 * SpentTime, DroppedBoxDefineName and PlayerInfo through formatters taken from options.Resolver.
 * Deserialize reads the same positions back into locals and builds the object only after the whole
 * array has been consumed. Both methods must list the fields in the same order, because a change
 * on one side makes every later field land in the wrong property.
 */
using System;
using MessagePack;
using Models;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class ContestSettleInfoFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.ContestSettleInfo>
    {

        public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Msgs.ContestSettleInfo value, global::MessagePack.MessagePackSerializerOptions options)
        {
            global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
            // Ten matches the number of writes that follow, and a reader walks exactly as many
            // elements as this header announces. A new field therefore needs both a higher count
            // and a new last position.
            writer.WriteArrayHeader(10);
            writer.Write(value.UserId);
            writer.Write(value.Union);
            writer.Write(value.Ranking);
            writer.Write(value.Score);
            writer.Write(value.ContestScore);
            writer.Write(value.PersonalErasedCellsCount);
            writer.Write(value.MaxComboCount);
            // GetFormatterWithVerify throws when the resolver has no formatter for the type, so a
            // missing registration fails here instead of producing a malformed array.
            formatterResolver.GetFormatterWithVerify<global::System.TimeSpan>().Serialize(ref writer, value.SpentTime, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DroppedBoxDefineName, options);
            formatterResolver.GetFormatterWithVerify<global::Models.PlayerInfo>().Serialize(ref writer, value.PlayerInfo, options);
        }

        public global::Models.Msgs.ContestSettleInfo Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
        {
            // A nil where the array should start is rejected with an exception rather than
            // returned as null.
            if (reader.TryReadNil())
            {
                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            // The announced length need not be ten. With 7 elements, SpentTime stays
            // TimeSpan.Zero, DroppedBoxDefineName stays null and PlayerInfo keeps its default;
            // with 12 elements, positions 10 and 11 reach the default branch.
            var length = reader.ReadArrayHeader();
            var __UserId__ = default(int);
            var __Union__ = default(int);
            var __Ranking__ = default(int);
            var __Score__ = default(int);
            var __ContestScore__ = default(int);
            var __PersonalErasedCellsCount__ = default(int);
            var __MaxComboCount__ = default(int);
            var __SpentTime__ = default(global::System.TimeSpan);
            var __DroppedBoxDefineName__ = default(string);
            var __PlayerInfo__ = default(global::Models.PlayerInfo);

            for (int i = 0; i < length; i++)
            {
                var key = i;

                switch (key)
                {
                    case 0:
                        // ReadInt32 accepts any MessagePack integer encoding and throws if the
                        // stored value does not fit in an int.
                        __UserId__ = reader.ReadInt32();
                        continue;
                    case 1:
                        __Union__ = reader.ReadInt32();
                        continue;
                    case 2:
                        __Ranking__ = reader.ReadInt32();
                        continue;
                    case 3:
                        __Score__ = reader.ReadInt32();
                        continue;
                    case 4:
                        __ContestScore__ = reader.ReadInt32();
                        continue;
                    case 5:
                        __PersonalErasedCellsCount__ = reader.ReadInt32();
                        continue;
                    case 6:
                        __MaxComboCount__ = reader.ReadInt32();
                        continue;
                    case 7:
                        __SpentTime__ = formatterResolver.GetFormatterWithVerify<global::System.TimeSpan>().Deserialize(ref reader, options);
                        continue;
                    case 8:
                        __DroppedBoxDefineName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 9:
                        __PlayerInfo__ = formatterResolver.GetFormatterWithVerify<global::Models.PlayerInfo>().Deserialize(ref reader, options);
                        continue;
                    default:
                        // Skip consumes the whole element, including nested arrays or maps, so any
                        // later position stays aligned.
                        reader.Skip();
                        continue;
                }
            }

            // Construction waits until every element has been read, so a failure part-way through
            // never returns a partly filled object.
            var __result = new global::Models.Msgs.ContestSettleInfo();
            __result.UserId = __UserId__;
            __result.Union = __Union__;
            __result.Ranking = __Ranking__;
            __result.Score = __Score__;
            __result.ContestScore = __ContestScore__;
            __result.PersonalErasedCellsCount = __PersonalErasedCellsCount__;
            __result.MaxComboCount = __MaxComboCount__;
            __result.SpentTime = __SpentTime__;
            __result.DroppedBoxDefineName = __DroppedBoxDefineName__;
            __result.PlayerInfo = __PlayerInfo__;
            return __result;
        }
    }
}
