/*
 * Serializes a GridCellReBornRecord as a two-element MessagePack array: the 64-bit LineGridId
 * followed by the LineCell, which goes through the resolver's LineCell formatter. Deserialize
 * reads the two slots back by position into a new record.
 */
using Models;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
  public sealed class GridCellReBornRecordFormatter : IMessagePackFormatter<GridCellReBornRecord>
  {
      public void Serialize(ref MessagePack.MessagePackWriter writer, GridCellReBornRecord value, MessagePack.MessagePackSerializerOptions options)
      {
          var formatterResolver = options.Resolver;
          // The count of 2 must match the two values written after it.
          writer.WriteArrayHeader(2);
          writer.Write(value.LineGridId);
          formatterResolver.GetFormatterWithVerify<global::Models.LineCell>().Serialize(ref writer, value.LineCell, options);
      }

      public GridCellReBornRecord Deserialize(ref MessagePack.MessagePackReader reader, MessagePack.MessagePackSerializerOptions options)
      {
          if (reader.TryReadNil())
          {
              // A nil in place of the array throws rather than returning an empty record.
              throw new System.InvalidOperationException("typecode is null, struct not supported");
          }

          var formatterResolver = options.Resolver;
          var length = reader.ReadArrayHeader();
          var LineGridId = default(long);
          var LineCell = default(global::Models.LineCell);

          // If only one element is stored, LineCell stays at its default. Any element past index 1
          // is skipped so the reader stays aligned for what follows.
          for (int i = 0; i < length; i++)
          {
              switch (i)
              {
                  case 0:
                      LineGridId = reader.ReadInt64();
                      break;
                  case 1:
                      LineCell = formatterResolver.GetFormatterWithVerify<global::Models.LineCell>().Deserialize(ref reader, options);
                      break;
                  default:
                      reader.Skip();
                      break;
              }
          }
          var ____result = new GridCellReBornRecord();
          ____result.LineGridId = LineGridId;
          ____result.LineCell = LineCell;
          return ____result;
      }
  }
}
