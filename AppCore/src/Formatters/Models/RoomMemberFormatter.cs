/*
 * Serializes a RoomMember as a five-element MessagePack array of Index, UserId, PlayerInfo,
 * IsOwner and State, and writes nil for a null member. Deserialize returns null for nil and
 * otherwise rebuilds the member from the slots by position. Info and State go through the
 * formatters the resolver supplies for their types.
 */
using Models;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
  public sealed class RoomMemberFormatter : IMessagePackFormatter<RoomMember>
  {
      public void Serialize(ref MessagePack.MessagePackWriter writer, RoomMember value, MessagePack.MessagePackSerializerOptions options)
      {
          if (value == null)
          {
              // Writing nil here matches the null returned by Deserialize, so a null element
              // inside RoomTeam.Members survives a round trip.
              writer.WriteNil();
              return;
          }

          var formatterResolver = options.Resolver;
          // Five values follow, matching cases 0 to 4 below.
          writer.WriteArrayHeader(5);
          writer.Write(value.Index);
          writer.Write(value.UserId);
          formatterResolver.GetFormatterWithVerify<global::Models.PlayerInfo>().Serialize(ref writer, value.Info, options);
          // IsOwner is written as a MessagePack boolean and read back with ReadBoolean, which
          // throws if the slot holds another type.
          writer.Write(value.IsOwner);
          formatterResolver.GetFormatterWithVerify<global::Models.RoomMemberState>().Serialize(ref writer, value.State, options);
      }

      public RoomMember Deserialize(ref MessagePack.MessagePackReader reader, MessagePack.MessagePackSerializerOptions options)
      {
          if (reader.TryReadNil())
          {
              return null;
          }

          var formatterResolver = options.Resolver;
          var length = reader.ReadArrayHeader();
          var index = default(int);
          var userId = default(int);
          var info = default(global::Models.PlayerInfo);
          var isOwner = default(bool);
          var state = default(global::Models.RoomMemberState);

          // A three-element array sets index, userId and info but leaves isOwner false and state
          // at its default. Elements past index 4 are skipped.
          for (int i = 0; i < length; i++)
          {
              switch (i)
              {
                  case 0:
                      index = reader.ReadInt32();
                      break;
                  case 1:
                      userId = reader.ReadInt32();
                      break;
                  case 2:
                      info = formatterResolver.GetFormatterWithVerify<global::Models.PlayerInfo>().Deserialize(ref reader, options);
                      break;
                  case 3:
                      isOwner = reader.ReadBoolean();
                      break;
                  case 4:
                      state = formatterResolver.GetFormatterWithVerify<global::Models.RoomMemberState>().Deserialize(ref reader, options);
                      break;
                  default:
                      reader.Skip();
                      break;
              }
          }
          var ____result = new RoomMember();
          ____result.Index = index;
          ____result.UserId = userId;
          ____result.Info = info;
          ____result.IsOwner = isOwner;
          ____result.State = state;
          return ____result;
      }
  }
}
