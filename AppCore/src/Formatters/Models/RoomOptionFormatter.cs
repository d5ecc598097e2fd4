/*
 * Encodes a RoomOption as a one-element MessagePack array holding its PropsModeOption, and writes
 * nil for a null option. Deserialize turns nil back into null and otherwise reads slot 0 through
 * the resolver's PropsModeOption formatter.
 */
using Models;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
  public sealed class RoomOptionFormatter : IMessagePackFormatter<RoomOption>
  {
      public void Serialize(ref MessagePack.MessagePackWriter writer, RoomOption value, MessagePack.MessagePackSerializerOptions options)
      {
          if (value == null)
          {
              // A null option becomes nil, so Room.Option can be null on both sides.
              writer.WriteNil();
              return;
          }

          var formatterResolver = options.Resolver;
          // Only one value follows, so any new field has to be appended with this count raised.
          writer.WriteArrayHeader(1);
          formatterResolver.GetFormatterWithVerify<global::Models.PropsModeOption>().Serialize(ref writer, value.PropsModeOption, options);
      }

      public RoomOption Deserialize(ref MessagePack.MessagePackReader reader, MessagePack.MessagePackSerializerOptions options)
      {
          if (reader.TryReadNil())
          {
              return null;
          }

          var formatterResolver = options.Resolver;
          var length = reader.ReadArrayHeader();
          var propsModeOption = default(global::Models.PropsModeOption);

          // An empty array yields a RoomOption whose PropsModeOption is left at its default; extra
          // elements are skipped.
          for (int i = 0; i < length; i++)
          {
              switch (i)
              {
                  case 0:
                      propsModeOption = formatterResolver.GetFormatterWithVerify<global::Models.PropsModeOption>().Deserialize(ref reader, options);
                      break;
                  default:
                      reader.Skip();
                      break;
              }
          }
          var ____result = new RoomOption();
          ____result.PropsModeOption = propsModeOption;
          return ____result;
      }
  }
}
