/*
 * Encodes a ReplayRecord as a fourteen-element MessagePack array in which every slot is always
 * written, whichever RecordType the record carries. Most slots are delegated to formatters from
 * options.Resolver, including the ConnectCellRecord, FireSkillRecord, ZhaDanSkillRecord and
 * grid-cell record types that have their own formatters in this document. Deserialize reads the
 * slots back by index into locals and assigns them to a new ReplayRecord in the same order. This
 * class is therefore the one place where the slot numbers of a replay entry are defined.
 */
using Models;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
  public sealed class ReplayRecordFormatter : IMessagePackFormatter<ReplayRecord>
  {
      public void Serialize(ref MessagePack.MessagePackWriter writer, ReplayRecord value, MessagePack.MessagePackSerializerOptions options)
      {
          var formatterResolver = options.Resolver;
          // Fourteen values follow. Inserting a field anywhere but the end shifts every later
          // slot, and data already encoded then decodes into the wrong properties.
          writer.WriteArrayHeader(14);
          writer.Write(value.Sequence);
          // RecordType, Mode and GameType each go through the resolver, so their encoding is
          // whatever formatter it returns for those types.
          formatterResolver.GetFormatterWithVerify<global::Models.ReplayRecordType>().Serialize(ref writer, value.RecordType, options);
          formatterResolver.GetFormatterWithVerify<global::Models.GameMode>().Serialize(ref writer, value.Mode, options);
          formatterResolver.GetFormatterWithVerify<global::Models.GameType>().Serialize(ref writer, value.GameType, options);
          // LineGrids is keyed by int and encoded through the resolver's SortedList formatter; on
          // reading, the SortedList orders its entries by key.
          formatterResolver.GetFormatterWithVerify<System.Collections.Generic.SortedList<int, global::Models.LineGrid>>()
            .Serialize(ref writer, value.LineGrids, options);
          formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.PVPFightContext>>()
            .Serialize(ref writer, value.PVPFightContexts, options);
          formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.PVEFightContext>>()
            .Serialize(ref writer, value.PVEFightContexts, options);
          // Slots 7 to 12 hold one nested record each, written even when the record's type does
          // not use them.
          formatterResolver.GetFormatterWithVerify<global::Models.ConnectCellRecord>().Serialize(ref writer, value.ConnectLineCellRecord, options);
          formatterResolver.GetFormatterWithVerify<global::Models.FireSkillRecord>().Serialize(ref writer, value.FireSkillRecord, options);
          // Slot 9 comes from the FireSkillZhaDanRecord property and is decoded back into that
          // same property.
          formatterResolver.GetFormatterWithVerify<global::Models.ZhaDanSkillRecord>().Serialize(ref writer, value.FireSkillZhaDanRecord, options);
          formatterResolver.GetFormatterWithVerify<global::Models.GridCellPosChangedRecord>().Serialize(ref writer, value.GridCellPosChangedInfo, options);
          formatterResolver.GetFormatterWithVerify<global::Models.GridCellDestroyedRecord>().Serialize(ref writer, value.GridCellDestroyedInfo, options);
          formatterResolver.GetFormatterWithVerify<global::Models.GridCellReBornRecord>().Serialize(ref writer, value.GridCellReBornInfo, options);
          // LastStandModeFightContexts is written last, in slot 13.
          formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.LastStandModeFightContext>>()
            .Serialize(ref writer, value.LastStandModeFightContexts, options);
      }

      public ReplayRecord Deserialize(ref MessagePack.MessagePackReader reader, MessagePack.MessagePackSerializerOptions options)
      {
          if (reader.TryReadNil())
          {
              // A nil where the array should start throws instead of returning null.
              throw new System.InvalidOperationException("typecode is null, struct not supported");
          }

          var formatterResolver = options.Resolver;
          var length = reader.ReadArrayHeader();
          var sequence = default(long);
          var recordType = default(global::Models.ReplayRecordType);
          var mode = default(global::Models.GameMode);
          var gameType = default(global::Models.GameType);
          var lineGrids = default(System.Collections.Generic.SortedList<int, global::Models.LineGrid>);
          System.Collections.Generic.List<global::Models.PVPFightContext> pVPFightContexts = default(System.Collections.Generic.List<global::Models.PVPFightContext>);
          System.Collections.Generic.List<global::Models.PVEFightContext> pVEFightContexts = default(System.Collections.Generic.List<global::Models.PVEFightContext>);
          var connectLineCellRecord = default(global::Models.ConnectCellRecord);
          var fireSkillRecord = default(global::Models.FireSkillRecord);
          var zhadanSkillRecord = default(global::Models.ZhaDanSkillRecord);
          var gridCellPosChangedRecord = default(global::Models.GridCellPosChangedRecord);
          var gridCellDestroyedRecord = default(global::Models.GridCellDestroyedRecord);
          var gridCellReBornRecord = default(global::Models.GridCellReBornRecord);
          System.Collections.Generic.List<global::Models.LastStandModeFightContext> lastStandModeFightContexts = default(System.Collections.Generic.List<global::Models.LastStandModeFightContext>);

          // Only the stored length is read. A 13-element array leaves LastStandModeFightContexts
          // null, and a 16-element array skips indexes 14 and 15.
          for (int i = 0; i < length; i++)
          {
              switch (i)
              {
                  case 0:
                      sequence = reader.ReadInt64();
                      break;
                  case 1:
                      recordType = formatterResolver.GetFormatterWithVerify<global::Models.ReplayRecordType>().Deserialize(ref reader, options);
                      break;
                  case 2:
                      mode = formatterResolver.GetFormatterWithVerify<global::Models.GameMode>().Deserialize(ref reader, options);
                      break;
                  case 3:
                      gameType = formatterResolver.GetFormatterWithVerify<global::Models.GameType>().Deserialize(ref reader, options);
                      break;
                  case 4:
                      lineGrids = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.SortedList<int, global::Models.LineGrid>>()
                          .Deserialize(ref reader, options);
                      break;
                  case 5:
                      pVPFightContexts = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.PVPFightContext>>()
                          .Deserialize(ref reader, options);
                      break;
                  case 6:
                      pVEFightContexts = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.PVEFightContext>>()
                          .Deserialize(ref reader, options);
                      break;
                  case 7:
                      // If the resolver returns ConnectCellRecordFormatter, a nil stored in this
                      // slot throws; the same holds for slots 8 to 12 and their formatters.
                      connectLineCellRecord = formatterResolver.GetFormatterWithVerify<global::Models.ConnectCellRecord>().Deserialize(ref reader, options);
                      break;
                  case 8:
                      fireSkillRecord = formatterResolver.GetFormatterWithVerify<global::Models.FireSkillRecord>().Deserialize(ref reader, options);
                      break;
                  case 9:
                      zhadanSkillRecord = formatterResolver.GetFormatterWithVerify<global::Models.ZhaDanSkillRecord>().Deserialize(ref reader, options);
                      break;
                  case 10:
                      gridCellPosChangedRecord = formatterResolver.GetFormatterWithVerify<global::Models.GridCellPosChangedRecord>().Deserialize(ref reader, options);
                      break;
                  case 11:
                      gridCellDestroyedRecord = formatterResolver.GetFormatterWithVerify<global::Models.GridCellDestroyedRecord>().Deserialize(ref reader, options);
                      break;
                  case 12:
                      gridCellReBornRecord = formatterResolver.GetFormatterWithVerify<global::Models.GridCellReBornRecord>().Deserialize(ref reader, options);
                      break;
                  case 13:
                      lastStandModeFightContexts = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.LastStandModeFightContext>>()
                          .Deserialize(ref reader, options);
                      break;
                  default:
                      reader.Skip();
                      break;
              }
          }
          // The record is built only after the loop, so a throw part-way through decoding yields
          // no partly filled ReplayRecord.
          var ____result = new ReplayRecord();
          ____result.Sequence = sequence;
          ____result.RecordType = recordType;
          ____result.Mode = mode;
          ____result.GameType = gameType;
          ____result.LineGrids = lineGrids;
          ____result.PVPFightContexts = pVPFightContexts;
          ____result.PVEFightContexts = pVEFightContexts;
          ____result.ConnectLineCellRecord = connectLineCellRecord;
          ____result.FireSkillRecord = fireSkillRecord;
          ____result.FireSkillZhaDanRecord = zhadanSkillRecord;
          ____result.GridCellPosChangedInfo = gridCellPosChangedRecord;
          ____result.GridCellDestroyedInfo = gridCellDestroyedRecord;
          ____result.GridCellReBornInfo = gridCellReBornRecord;
          ____result.LastStandModeFightContexts = lastStandModeFightContexts;
          return ____result;
      }
  }
}
