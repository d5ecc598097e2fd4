/*
 * Writes a friend-power acceptance response as a three-element MessagePack array of ints: error
 * code, friend id, then accepted power. Deserialize reads the same layout back into a new response
 * object. The write order in Serialize and the case indices in Deserialize must stay in step, or
 * each value lands in the wrong property.
 */
using System;
using MessagePack;
namespace AppCore.Formatters.Models.Msgs
{
 public sealed class AcceptPowerFromFriendRspMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.AcceptPowerFromFriendRspMsg>
 {
  public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.AcceptPowerFromFriendRspMsg value, MessagePackSerializerOptions options)
  {
 IFormatterResolver formatterResolver = options.Resolver;
   writer.WriteArrayHeader(3);
   writer.Write(value.ErrorCode);
   writer.Write(value.FriendId);
   writer.Write(value.AcceptedPower);
  }

  public global::Models.Msgs.AcceptPowerFromFriendRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
  {
   if (reader.TryReadNil())
   {
    throw new InvalidOperationException("typecode is null, struct not supported");
   }

 IFormatterResolver formatterResolver = options.Resolver;   var length = reader.ReadArrayHeader();
   var __ErrorCode__ = default(int);
   var __FriendId__ = default(int);
   var __AcceptedPower__ = default(int);

   // The index picks the property, so [0, 8, 5] gives ErrorCode 0, FriendId 8 and AcceptedPower 5.
   // A fourth element is skipped. A shorter array such as [3] leaves the other two at 0.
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
      __AcceptedPower__ = reader.ReadInt32();
      break;
     default:
      reader.Skip();
      break;
    }
   }

   var ____result = new global::Models.Msgs.AcceptPowerFromFriendRspMsg();
   ____result.ErrorCode = __ErrorCode__;
   ____result.FriendId = __FriendId__;
   ____result.AcceptedPower = __AcceptedPower__;
   return ____result;
  }
 }
}
