/*
 * Serializes a FireSkillRecord as a three-element MessagePack array: Attacker, then Target, then
 * SkillName. Deserialize reads the same three positions and copies slot 0 into Attacker, slot 1
 * into Target and slot 2 into SkillName, whatever the locals are called.
 */
using Models;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
  public sealed class FireSkillRecordFormatter : IMessagePackFormatter<FireSkillRecord>
  {
      public void Serialize(ref MessagePack.MessagePackWriter writer, FireSkillRecord value, MessagePack.MessagePackSerializerOptions options)
      {
          var formatterResolver = options.Resolver;
          writer.WriteArrayHeader(3);
          writer.Write(value.Attacker);
          writer.Write(value.Target);
          // SkillName is written through the resolver's string formatter, so the encoding of the
          // text is whatever that formatter produces.
          formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.SkillName, options);
      }

      public FireSkillRecord Deserialize(ref MessagePack.MessagePackReader reader, MessagePack.MessagePackSerializerOptions options)
      {
          if (reader.TryReadNil())
          {
              // A nil in place of the array throws, so a FireSkillRecord slot can never decode to
              // an absent value.
              throw new System.InvalidOperationException("typecode is null, struct not supported");
          }

          var formatterResolver = options.Resolver;
          var length = reader.ReadArrayHeader();
          var food_Id = default(int);
          var food_Count = default(int);
          string food_Name = default(string);

          // With a two-element array, SkillName stays null and the two ints are still filled; a
          // fourth element or more is skipped.
          for (int i = 0; i < length; i++)
          {
              switch (i)
              {
                  case 0:
                      food_Id = reader.ReadInt32();
                      break;
                  case 1:
                      food_Count = reader.ReadInt32();
                      break;
                  case 2:
                      food_Name = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                      break;
                  default:
                      reader.Skip();
                      break;
              }
          }
          var ____result = new FireSkillRecord();
          ____result.Attacker = food_Id;
          ____result.Target = food_Count;
          ____result.SkillName = food_Name;
          return ____result;
      }
  }
}
