/*
 * Encodes a FightRecord as a one-element MessagePack array that holds its Data list of
 * ReplayRecord entries, and decodes that single slot back into a new FightRecord. Each entry is
 * handled by the formatter the resolver returns for ReplayRecord.
 */
using Models;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
  public sealed class FightRecordFormatter : IMessagePackFormatter<FightRecord>
  {
      public void Serialize(ref MessagePack.MessagePackWriter writer, FightRecord value, MessagePack.MessagePackSerializerOptions options)
      {
          var formatterResolver = options.Resolver;
          // Exactly one value follows, so this count must stay 1 unless another field is written
          // after Data.
          writer.WriteArrayHeader(1);
          formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.ReplayRecord>>()
            .Serialize(ref writer, value.Data, options);
      }

      public FightRecord Deserialize(ref MessagePack.MessagePackReader reader, MessagePack.MessagePackSerializerOptions options)
      {
          if (reader.TryReadNil())
          {
              throw new System.InvalidOperationException("typecode is null, struct not supported");
          }

          var formatterResolver = options.Resolver;
          var length = reader.ReadArrayHeader();
          System.Collections.Generic.List<global::Models.ReplayRecord> food_Data = default(System.Collections.Generic.List<global::Models.ReplayRecord>);

          // An empty array leaves Data null, and any elements past the first are skipped, so
          // trailing extra values do not break decoding.
          for (int i = 0; i < length; i++)
          {
              switch (i)
              {
                  case 0:
                      food_Data = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.ReplayRecord>>()
                          .Deserialize(ref reader, options);
                      break;
                  default:
                      reader.Skip();
                      break;
              }
          }
          var ____result = new FightRecord();
          ____result.Data = food_Data;
          return ____result;
      }
  }
}
