/*
 * Converts a like request to and from a one-element MessagePack array holding the target id as an
 * int, matched by position on the way back in.
 */
using System;
using MessagePack;
namespace AppCore.Formatters.Models.Msgs
{
 public sealed class LikeReqMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.LikeReqMsg>
 {
  public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.LikeReqMsg value, MessagePackSerializerOptions options)
  {
 IFormatterResolver formatterResolver = options.Resolver;
   writer.WriteArrayHeader(1);
   writer.Write(value.TargetId);
  }

  public global::Models.Msgs.LikeReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
  {
   if (reader.TryReadNil())
   {
    throw new InvalidOperationException("typecode is null, struct not supported");
   }

 IFormatterResolver formatterResolver = options.Resolver;   var length = reader.ReadArrayHeader();
   var __TargetId__ = default(int);

   // Index 0 sets TargetId and any later element is skipped. With an empty array, TargetId stays
   // 0.
   for (int i = 0; i < length; i++)
   {
    switch (i)
    {
     case 0:
      __TargetId__ = reader.ReadInt32();
      break;
     default:
      reader.Skip();
      break;
    }
   }

   var ____result = new global::Models.Msgs.LikeReqMsg();
   ____result.TargetId = __TargetId__;
   return ____result;
  }
 }
}
