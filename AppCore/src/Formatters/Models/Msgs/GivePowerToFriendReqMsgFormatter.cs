/*
 * Converts a give-power-to-friend request to and from a one-element MessagePack array whose slot 0
 * is the friend id. Deserialize creates a new request and copies that value in.
 */
using System;
using MessagePack;
namespace AppCore.Formatters.Models.Msgs
{
 public sealed class GivePowerToFriendReqMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.GivePowerToFriendReqMsg>
 {
  public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.GivePowerToFriendReqMsg value, MessagePackSerializerOptions options)
  {
 IFormatterResolver formatterResolver = options.Resolver;
   writer.WriteArrayHeader(1);
   writer.Write(value.FriendId);
  }

  public global::Models.Msgs.GivePowerToFriendReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
  {
   if (reader.TryReadNil())
   {
    throw new InvalidOperationException("typecode is null, struct not supported");
   }

 IFormatterResolver formatterResolver = options.Resolver;   var length = reader.ReadArrayHeader();
   var __FriendId__ = default(int);

   // Slot 0 must hold an integer in int range, or ReadInt32 throws. Extra slots are skipped, and
   // an empty array gives FriendId 0.
   for (int i = 0; i < length; i++)
   {
    switch (i)
    {
     case 0:
      __FriendId__ = reader.ReadInt32();
      break;
     default:
      reader.Skip();
      break;
    }
   }

   var ____result = new global::Models.Msgs.GivePowerToFriendReqMsg();
   ____result.FriendId = __FriendId__;
   return ____result;
  }
 }
}
