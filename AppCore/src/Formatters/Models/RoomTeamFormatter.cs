/*
 * Serializes a RoomTeam as a three-element MessagePack array of Index, Union and the Members
 * array, and writes nil for a null team. Each member goes through the resolver's RoomMember
 * formatter, which is RoomMemberFormatter here if the resolver maps it. Deserialize returns null
 * for nil and otherwise reads the three slots by position.
 */
using Models;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
  public sealed class RoomTeamFormatter : IMessagePackFormatter<RoomTeam>
  {
      public void Serialize(ref MessagePack.MessagePackWriter writer, RoomTeam value, MessagePack.MessagePackSerializerOptions options)
      {
          if (value == null)
          {
              // Writing nil for a null team lets null entries in Room.Teams survive a round trip.
              writer.WriteNil();
              return;
          }

          var formatterResolver = options.Resolver;
          // Three values follow, matching cases 0 to 2 below.
          writer.WriteArrayHeader(3);
          writer.Write(value.Index);
          writer.Write(value.Union);
          formatterResolver.GetFormatterWithVerify<global::Models.RoomMember[]>().Serialize(ref writer, value.Members, options);
      }

      public RoomTeam Deserialize(ref MessagePack.MessagePackReader reader, MessagePack.MessagePackSerializerOptions options)
      {
          if (reader.TryReadNil())
          {
              return null;
          }

          var formatterResolver = options.Resolver;
          var length = reader.ReadArrayHeader();
          var index = default(int);
          var union = default(int);
          var members = default(global::Models.RoomMember[]);

          // With two elements, Members stays null while index and union are set; elements past
          // index 2 are skipped.
          for (int i = 0; i < length; i++)
          {
              switch (i)
              {
                  case 0:
                      index = reader.ReadInt32();
                      break;
                  case 1:
                      union = reader.ReadInt32();
                      break;
                  case 2:
                      members = formatterResolver.GetFormatterWithVerify<global::Models.RoomMember[]>().Deserialize(ref reader, options);
                      break;
                  default:
                      reader.Skip();
                      break;
              }
          }
          var ____result = new RoomTeam();
          ____result.Index = index;
          ____result.Union = union;
          ____result.Members = members;
          return ____result;
      }
  }
}
