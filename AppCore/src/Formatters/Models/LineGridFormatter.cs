/*
 * Converts LineGrid to and from an eight-element MessagePack array: SyncId, UserId, RowCount,
 * ColCount, the two-dimensional GridLayout, the Cells dictionary keyed by long,
 * DestroyableCellsMaxCount and DestroyedCellsCount. The layout array and the dictionary go through
 * formatters from options.Resolver. Each LineCell value inside the dictionary is written by
 * whatever formatter that resolver returns for LineCell. A null grid writes nil and reads back as
 * null.
 */
using Models;
using MessagePack;
using MessagePack.Formatters;
using System.Collections.Generic;

namespace AppCore.Formatters.Models
{
    public sealed class LineGridFormatter : IMessagePackFormatter<global::Models.LineGrid>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.LineGrid value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(8);
            writer.Write(value.SyncId);
            writer.Write(value.UserId);
            // RowCount and ColCount are stored apart from GridLayout and are not compared with its
            // dimensions here, so they are written and read as they are.
            writer.Write(value.RowCount);
            writer.Write(value.ColCount);
            // GetFormatterWithVerify throws if the resolver has no formatter for long[,], so the
            // resolver must supply one that handles two-dimensional arrays.
            formatterResolver.GetFormatterWithVerify<long[,]>().Serialize(ref writer, value.GridLayout, options);
            formatterResolver.GetFormatterWithVerify<Dictionary<long, global::Models.LineCell>>().Serialize(ref writer, value.Cells, options);
            writer.Write(value.DestroyableCellsMaxCount);
            writer.Write(value.DestroyedCellsCount);
        }

        public global::Models.LineGrid Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            var formatterResolver = options.Resolver;
            // Trailing elements missing from the data keep their defaults. For example, a
            // 6-element array leaves DestroyableCellsMaxCount and DestroyedCellsCount at 0, and
            // elements beyond index 7 are skipped.
            var length = reader.ReadArrayHeader();
            var __SyncId__ = default(long);
            var __UserId__ = default(int);
            var __RowCount__ = default(int);
            var __ColCount__ = default(int);
            var __GridLayout__ = default(long[,]);
            var __Cells__ = default(Dictionary<long, global::Models.LineCell>);
            var __DestroyableCellsMaxCount__ = default(int);
            var __DestroyedCellsCount__ = default(int);

            for (int i = 0; i < length; i++)
            {
                var key = i;
                switch (key)
                {
                    case 0:
                        __SyncId__ = reader.ReadInt64();
                        break;
                    case 1:
                        __UserId__ = reader.ReadInt32();
                        break;
                    case 2:
                        __RowCount__ = reader.ReadInt32();
                        break;
                    case 3:
                        __ColCount__ = reader.ReadInt32();
                        break;
                    case 4:
                        __GridLayout__ = formatterResolver.GetFormatterWithVerify<long[,]>().Deserialize(ref reader, options);
                        break;
                    case 5:
                        // The dictionary formatter reads the whole map, including every nested
                        // LineCell, before the loop moves on to index 6.
                        __Cells__ = formatterResolver.GetFormatterWithVerify<Dictionary<long, global::Models.LineCell>>().Deserialize(ref reader, options);
                        break;
                    case 6:
                        __DestroyableCellsMaxCount__ = reader.ReadInt32();
                        break;
                    case 7:
                        __DestroyedCellsCount__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            // Assignment happens after the loop. GridLayout and Cells receive the decoded
            // instances, or stay null when the data held nil for them or ended before their index.
            var ____result = new global::Models.LineGrid();
            ____result.SyncId = __SyncId__;
            ____result.UserId = __UserId__;
            ____result.RowCount = __RowCount__;
            ____result.ColCount = __ColCount__;
            ____result.GridLayout = __GridLayout__;
            ____result.Cells = __Cells__;
            ____result.DestroyableCellsMaxCount = __DestroyableCellsMaxCount__;
            ____result.DestroyedCellsCount = __DestroyedCellsCount__;
            return ____result;
        }
    }

}
