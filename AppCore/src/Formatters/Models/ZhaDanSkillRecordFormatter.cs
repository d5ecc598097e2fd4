/*
 * Converts a ZhaDanSkillRecord to a seven-element MessagePack array and back. The slots are
 * TargetUserId, Union, StartPoint, EndPoint, Combo, MaxCombo and then OperatorId, so OperatorId
 * sits last here, whereas ConnectCellRecordFormatter puts it first. The two LinePoint values go
 * through the resolver's LinePoint formatter, and the ints are written directly.
 */
using Models;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
  public sealed class ZhaDanSkillRecordFormatter : IMessagePackFormatter<ZhaDanSkillRecord>
  {
      public void Serialize(ref MessagePack.MessagePackWriter writer, ZhaDanSkillRecord value, MessagePack.MessagePackSerializerOptions options)
      {
          var formatterResolver = options.Resolver;
          // Seven values follow; this count must match both the writes below and cases 0 to 6 in
          // Deserialize.
          writer.WriteArrayHeader(7);
          writer.Write(value.TargetUserId);
          writer.Write(value.Union);
          // StartPoint and EndPoint use the same LinePoint formatter, so only their position tells
          // them apart; swapping these lines would swap the points on reading.
          formatterResolver.GetFormatterWithVerify<global::Models.LinePoint>().Serialize(ref writer, value.StartPoint, options);
          formatterResolver.GetFormatterWithVerify<global::Models.LinePoint>().Serialize(ref writer, value.EndPoint, options);
          writer.Write(value.Combo);
          writer.Write(value.MaxCombo);
          writer.Write(value.OperatorId);
      }

      public ZhaDanSkillRecord Deserialize(ref MessagePack.MessagePackReader reader, MessagePack.MessagePackSerializerOptions options)
      {
          if (reader.TryReadNil())
          {
              // A nil where the array should start throws, so a ZhaDanSkillRecord slot in a replay
              // entry can never be absent.
              throw new System.InvalidOperationException("typecode is null, struct not supported");
          }

          var formatterResolver = options.Resolver;
          var length = reader.ReadArrayHeader();
          var targetId = default(int);
          var Union = default(int);
          var startPoint = default(LinePoint);
          var endPoint = default(LinePoint);
          var Combo = default(int);
          var MaxCombo = default(int);
          var operatorId = default(int);

          // With a six-element array, operatorId stays 0 even though Combo and MaxCombo are
          // filled. Extra elements beyond index 6 are skipped.
          for (int i = 0; i < length; i++)
          {
              switch (i)
              {
                  case 0:
                      targetId = reader.ReadInt32();
                      break;
                  case 1:
                      Union = reader.ReadInt32();
                      break;
                  case 2:
                      startPoint = formatterResolver.GetFormatterWithVerify<global::Models.LinePoint>().Deserialize(ref reader, options);
                      break;
                  case 3:
                      endPoint = formatterResolver.GetFormatterWithVerify<global::Models.LinePoint>().Deserialize(ref reader, options);
                      break;
                  case 4:
                      Combo = reader.ReadInt32();
                      break;
                  case 5:
                      MaxCombo = reader.ReadInt32();
                      break;
                  case 6:
                      operatorId = reader.ReadInt32();
                      break;
                  default:
                      reader.Skip();
                      break;
              }
          }
          var ____result = new ZhaDanSkillRecord();
          ____result.TargetUserId = targetId;
          ____result.Union = Union;
          ____result.StartPoint = startPoint;
          ____result.EndPoint = endPoint;
          ____result.Combo = Combo;
          ____result.MaxCombo = MaxCombo;
          ____result.OperatorId = operatorId;
          return ____result;
      }
  }
}
