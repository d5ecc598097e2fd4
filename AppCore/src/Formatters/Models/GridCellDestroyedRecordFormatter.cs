/*
 * Writes a GridCellDestroyedRecord as a two-element MessagePack array, LineGridId then
 * DestroyedCellId, both as 64-bit integers. Deserialize reads them back by position and builds a
 * new record from them.
 */
using Models;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
  public sealed class GridCellDestroyedRecordFormatter : IMessagePackFormatter<GridCellDestroyedRecord>
  {
      public void Serialize(ref MessagePack.MessagePackWriter writer, GridCellDestroyedRecord value, MessagePack.MessagePackSerializerOptions options)
      {
          var formatterResolver = options.Resolver;
          // The count of 2 must match the two writes that follow.
          writer.WriteArrayHeader(2);
          writer.Write(value.LineGridId);
          writer.Write(value.DestroyedCellId);
      }

      public GridCellDestroyedRecord Deserialize(ref MessagePack.MessagePackReader reader, MessagePack.MessagePackSerializerOptions options)
      {
          if (reader.TryReadNil())
          {
              // A nil in place of the array throws instead of producing a record.
              throw new System.InvalidOperationException("typecode is null, struct not supported");
          }

          var formatterResolver = options.Resolver;
          var length = reader.ReadArrayHeader();
          var LineGridId = default(long);
          var DestroyedCellId = default(long);

          // A one-element array sets only LineGridId and leaves DestroyedCellId at 0. Extra
          // elements are skipped so the reader ends after this record.
          for (int i = 0; i < length; i++)
          {
              switch (i)
              {
                  case 0:
                      LineGridId = reader.ReadInt64();
                      break;
                  case 1:
                      DestroyedCellId = reader.ReadInt64();
                      break;
                  default:
                      reader.Skip();
                      break;
              }
          }
          var ____result = new GridCellDestroyedRecord();
          ____result.LineGridId = LineGridId;
          ____result.DestroyedCellId = DestroyedCellId;
          return ____result;
      }
  }
}
