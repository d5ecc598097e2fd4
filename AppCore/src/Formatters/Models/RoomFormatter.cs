/*
 * Converts a Room to and from a ten-element MessagePack array and lets a null Room round-trip as
 * nil. The team and member counts and the id are written directly. The names, the RoomTeam array,
 * the RoomOption and the LineGridRace go through resolver formatters, and the team array reaches
 * RoomTeamFormatter and RoomMemberFormatter in this document if the resolver maps those types.
 * Deserialize reads every slot by index, then builds the Room through its two-count constructor
 * before setting all ten properties.
 */
using Models;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
  public sealed class RoomFormatter : IMessagePackFormatter<Room>
  {
      public void Serialize(ref MessagePack.MessagePackWriter writer, Room value, MessagePack.MessagePackSerializerOptions options)
      {
          // A null Room is written as nil, and Deserialize returns null for nil, so null survives
          // a round trip.
          if (value == null)
          {
              writer.WriteNil();
              return;
          }

          var formatterResolver = options.Resolver;
          // Ten values follow; this count and the case numbers in Deserialize must change
          // together.
          writer.WriteArrayHeader(10);
          writer.Write(value.TeamCount);
          writer.Write(value.MemberCountPerTeam);
          writer.Write(value.Id);
          // The four string slots (3, 4, 5 and 8) each use the resolver's string formatter.
          formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.SchemeName, options);
          formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.MapName, options);
          formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.VoiceName, options);
          // Teams is written as one array slot, and each element is handed to the formatter the
          // resolver gives for RoomTeam.
          formatterResolver.GetFormatterWithVerify<global::Models.RoomTeam[]>().Serialize(ref writer, value.Teams, options);
          formatterResolver.GetFormatterWithVerify<global::Models.RoomOption>().Serialize(ref writer, value.Option, options);
          formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.LineGridFile, options);
          formatterResolver.GetFormatterWithVerify<global::Models.LineGridRace>().Serialize(ref writer, value.Race, options);
      }

      public Room Deserialize(ref MessagePack.MessagePackReader reader, MessagePack.MessagePackSerializerOptions options)
      {
          if (reader.TryReadNil())
          {
              // A nil header returns null rather than throwing, unlike the replay record
              // formatters.
              return null;
          }

          var formatterResolver = options.Resolver;
          var length = reader.ReadArrayHeader();
          var teamCount = default(int);
          var memberCountPerTeam = default(int);
          var id = default(long);
          var schemeName = default(string);
          var mapName = default(string);
          var voiceName = default(string);
          var teams = default(global::Models.RoomTeam[]);
          var option = default(global::Models.RoomOption);
          var lineGridFile = default(string);
          var race = default(global::Models.LineGridRace);

          // A short array leaves later slots at their defaults. With three elements, only
          // teamCount, memberCountPerTeam and id are set, and Teams, Option and the strings stay
          // null.
          for (int i = 0; i < length; i++)
          {
              switch (i)
              {
                  case 0:
                      teamCount = reader.ReadInt32();
                      break;
                  case 1:
                      memberCountPerTeam = reader.ReadInt32();
                      break;
                  case 2:
                      id = reader.ReadInt64();
                      break;
                  case 3:
                      schemeName = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                      break;
                  case 4:
                      mapName = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                      break;
                  case 5:
                      voiceName = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                      break;
                  case 6:
                      teams = formatterResolver.GetFormatterWithVerify<global::Models.RoomTeam[]>().Deserialize(ref reader, options);
                      break;
                  case 7:
                      option = formatterResolver.GetFormatterWithVerify<global::Models.RoomOption>().Deserialize(ref reader, options);
                      break;
                  case 8:
                      lineGridFile = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                      break;
                  case 9:
                      race = formatterResolver.GetFormatterWithVerify<global::Models.LineGridRace>().Deserialize(ref reader, options);
                      break;
                  default:
                      reader.Skip();
                      break;
              }
          }
          // The constructor receives the two decoded counts, which are read in slots 0 and 1.
          // Every property is then assigned from the decoded values, so Teams ends up as whatever
          // array was stored, or null if that slot was absent or nil.
          var ____result = new Room(teamCount, memberCountPerTeam);
          ____result.TeamCount = teamCount;
          ____result.MemberCountPerTeam = memberCountPerTeam;
          ____result.Id = id;
          ____result.SchemeName = schemeName;
          ____result.MapName = mapName;
          ____result.VoiceName = voiceName;
          ____result.Teams = teams;
          ____result.Option = option;
          ____result.LineGridFile = lineGridFile;
          ____result.Race = race;
          return ____result;
      }
  }
}
