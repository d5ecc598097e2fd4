/*
 * Writes a give-power-to-friend response as a three-element MessagePack array of ints: error code,
 * friend id and given power. Deserialize fills a new response from the same positions. Adding a
 * field means appending a write in Serialize and a matching case in Deserialize at the next index,
 * so arrays with fewer elements still decode.
 */
using System;
using MessagePack;
namespace AppCore.Formatters.Models.Msgs
{
 public sealed class GivePowerToFriendRspMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.GivePowerToFriendRspMsg>
 {
  public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.GivePowerToFriendRspMsg value, MessagePackSerializerOptions options)
  {
 IFormatterResolver formatterResolver = options.Resolver;
   writer.WriteArrayHeader(3);
   writer.Write(value.ErrorCode);
   writer.Write(value.FriendId);
   writer.Write(value.GivenPower);
  }

  public global::Models.Msgs.GivePowerToFriendRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
  {
   if (reader.TryReadNil())
   {
    throw new InvalidOperationException("typecode is null, struct not supported");
   }

 IFormatterResolver formatterResolver = options.Resolver;   var length = reader.ReadArrayHeader();
   var __ErrorCode__ = default(int);
   var __FriendId__ = default(int);
   var __GivenPower__ = default(int);

   // [1, 4, 10] gives ErrorCode 1, FriendId 4 and GivenPower 10. A two-element array leaves
   // GivenPower at 0, and a four-element array has its last element skipped.
   for (int i = 0; i < length; i++)
   {
    switch (i)
    {
     case 0:
      __ErrorCode__ = reader.ReadInt32();
      break;
     case 1:
      __FriendId__ = reader.ReadInt32();
      break;
     case 2:
      __GivenPower__ = reader.ReadInt32();
      break;
     default:
      reader.Skip();
      break;
    }
   }

   var ____result = new global::Models.Msgs.GivePowerToFriendRspMsg();
   ____result.ErrorCode = __ErrorCode__;
   ____result.FriendId = __FriendId__;
   ____result.GivenPower = __GivenPower__;
   return ____result;
  }
 }
}
