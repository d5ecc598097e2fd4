/*
 * Converts a friend-power acceptance request to and from a one-element MessagePack array whose
 * only slot, index 0, holds the friend id as an int. Serialize writes that layout, and Deserialize
 * rebuilds a new request object from it by position.
 */
using System;
using MessagePack;
namespace AppCore.Formatters.Models.Msgs
{
 public sealed class AcceptPowerFromFriendReqMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.AcceptPowerFromFriendReqMsg>
 {
  public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.AcceptPowerFromFriendReqMsg value, MessagePackSerializerOptions options)
  {
 IFormatterResolver formatterResolver = options.Resolver;
   writer.WriteArrayHeader(1);
   writer.Write(value.FriendId);
  }

  public global::Models.Msgs.AcceptPowerFromFriendReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
  {
   if (reader.TryReadNil())
   {
    throw new InvalidOperationException("typecode is null, struct not supported");
   }

 // Only index 0 is read. Extra elements are skipped, so [7, 9] still gives FriendId 7. An empty
 // array leaves FriendId at 0.
 IFormatterResolver formatterResolver = options.Resolver;   var length = reader.ReadArrayHeader();
   var __FriendId__ = default(int);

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

   var ____result = new global::Models.Msgs.AcceptPowerFromFriendReqMsg();
   ____result.FriendId = __FriendId__;
   return ____result;
  }
 }
}
