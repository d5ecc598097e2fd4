/*
 * Converts a ConnectCellRecord to and from a MessagePack array of seven elements in which each
 * property sits at a fixed position rather than under a key. Serialize writes the positions in
 * order, and Deserialize reads them back by index into locals before building a new record. The
 * write order and the case numbers therefore form one contract. Path goes through whatever
 * formatter options.Resolver supplies for a list of LinePoint, while the scalar fields are written
 * directly.
 */
using Models;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
  public sealed class ConnectCellRecordFormatter : IMessagePackFormatter<ConnectCellRecord>
  {
      public void Serialize(ref MessagePack.MessagePackWriter writer, ConnectCellRecord value, MessagePack.MessagePackSerializerOptions options)
      {
          var formatterResolver = options.Resolver;
          // The header count must equal the number of values written below it; if the two differ,
          // a reader takes the wrong values from every slot after the mismatch.
          writer.WriteArrayHeader(7);
          writer.Write(value.OperatorId);
          writer.Write(value.Union);
          // GetFormatterWithVerify throws when the resolver has no formatter for this list type,
          // so a missing registration fails here rather than writing a partial array.
          formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.LinePoint>>()
            .Serialize(ref writer, value.Path, options);
          writer.Write(value.StartCellId);
          writer.Write(value.EndCellId);
          writer.Write(value.Combo);
          writer.Write(value.MaxCombo);
      }

      public ConnectCellRecord Deserialize(ref MessagePack.MessagePackReader reader, MessagePack.MessagePackSerializerOptions options)
      {
          // A nil where the array should start is rejected with an exception instead of yielding a
          // record, unlike RoomFormatter, which turns nil into null.
          if (reader.TryReadNil())
          {
              throw new System.InvalidOperationException("typecode is null, struct not supported");
          }

          var formatterResolver = options.Resolver;
          var length = reader.ReadArrayHeader();
          var operatorId = default(int);
          var Union = default(int);
          System.Collections.Generic.List<global::Models.LinePoint> Path = default(System.Collections.Generic.List<global::Models.LinePoint>);
          long StartCellId = default(long);
          long EndCellId = default(long);
          int Combo = default(int);
          int MaxCombo = default(int);

          // The loop runs over the length actually stored, not over seven. With a five-element
          // array, Combo and MaxCombo keep their default 0. With nine elements, indexes 7 and 8
          // are skipped, so the reader still ends just past this record.
          for (int i = 0; i < length; i++)
          {
              switch (i)
              {
                  case 0:
                      // ReadInt32 accepts any MessagePack integer encoding and throws if the
                      // stored value does not fit in an int.
                      operatorId = reader.ReadInt32();
                      break;
                  case 1:
                      Union = reader.ReadInt32();
                      break;
                  case 2:
                      Path = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.LinePoint>>()
                          .Deserialize(ref reader, options);
                      break;
                  case 3:
                      StartCellId = reader.ReadInt64();
                      break;
                  case 4:
                      EndCellId = reader.ReadInt64();
                      break;
                  case 5:
                      Combo = reader.ReadInt32();
                      break;
                  case 6:
                      MaxCombo = reader.ReadInt32();
                      break;
                  default:
                      reader.Skip();
                      break;
              }
          }
          var ____result = new ConnectCellRecord();
          ____result.OperatorId = operatorId;
          ____result.Union = Union;
          ____result.Path = Path;
          ____result.StartCellId = StartCellId;
          ____result.EndCellId = EndCellId;
          ____result.Combo = Combo;
          ____result.MaxCombo = MaxCombo;
          return ____result;
      }
  }
}
