/*
 * Converts a GridCellPosChangedRecord to a three-element MessagePack array holding Union, a single
 * ExchangeInfo and a list ExchangesInfo. Both exchange values are handed to resolver formatters
 * for LineCellPositionExchangeInfo and its list. Both are always written, whichever of them the
 * record actually uses. Deserialize reads the three positions back and leaves any slot absent from
 * a shorter array at its default.
 */
using Models;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
  public sealed class GridCellPosChangedRecordFormatter : IMessagePackFormatter<GridCellPosChangedRecord>
  {
      public void Serialize(ref MessagePack.MessagePackWriter writer, GridCellPosChangedRecord value, MessagePack.MessagePackSerializerOptions options)
      {
          var formatterResolver = options.Resolver;
          // Three values follow, so this count must change together with the writes below.
          writer.WriteArrayHeader(3);
          writer.Write(value.Union);
          // The single exchange and the list are separate slots, 1 and 2; swapping these two lines
          // would make Deserialize hand a list to the single-value formatter.
          formatterResolver.GetFormatterWithVerify<global::Models.Msgs.LineCellPositionExchangeInfo>().Serialize(ref writer, value.ExchangeInfo, options);
          formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.Msgs.LineCellPositionExchangeInfo>>()
            .Serialize(ref writer, value.ExchangesInfo, options);
      }

      public GridCellPosChangedRecord Deserialize(ref MessagePack.MessagePackReader reader, MessagePack.MessagePackSerializerOptions options)
      {
          if (reader.TryReadNil())
          {
              // A nil where the array should start throws, so this record cannot decode to an
              // absent value.
              throw new System.InvalidOperationException("typecode is null, struct not supported");
          }

          var formatterResolver = options.Resolver;
          var length = reader.ReadArrayHeader();
          var union = default(int);
          var exchangeInfo = default(global::Models.Msgs.LineCellPositionExchangeInfo);
          System.Collections.Generic.List<global::Models.Msgs.LineCellPositionExchangeInfo> exchangesInfo = default(System.Collections.Generic.List<global::Models.Msgs.LineCellPositionExchangeInfo>);

          // A length of 1 fills only union, leaving exchangeInfo and exchangesInfo at their
          // defaults, and elements past index 2 are skipped.
          for (int i = 0; i < length; i++)
          {
              switch (i)
              {
                  case 0:
                      union = reader.ReadInt32();
                      break;
                  case 1:
                      exchangeInfo = formatterResolver.GetFormatterWithVerify<global::Models.Msgs.LineCellPositionExchangeInfo>().Deserialize(ref reader, options);
                      break;
                  case 2:
                      exchangesInfo = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.Msgs.LineCellPositionExchangeInfo>>()
                          .Deserialize(ref reader, options);
                      break;
                  default:
                      reader.Skip();
                      break;
              }
          }
          var ____result = new GridCellPosChangedRecord();
          ____result.Union = union;
          ____result.ExchangeInfo = exchangeInfo;
          ____result.ExchangesInfo = exchangesInfo;
          return ____result;
      }
  }
}
