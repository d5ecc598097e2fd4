/*
 * Writes a like response as a two-element MessagePack array, error code first and target id
 * second, and reads the same order back into a new response. Each case index mirrors the order of
 * the writes in Serialize.
 */
using System;
using MessagePack;
namespace AppCore.Formatters.Models.Msgs
{
 public sealed class LikeRspMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.LikeRspMsg>
 {
  public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.LikeRspMsg value, MessagePackSerializerOptions options)
  {
 IFormatterResolver formatterResolver = options.Resolver;
   writer.WriteArrayHeader(2);
   writer.Write(value.ErrorCode);
   writer.Write(value.TargetId);
  }

  public global::Models.Msgs.LikeRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
  {
   if (reader.TryReadNil())
   {
    throw new InvalidOperationException("typecode is null, struct not supported");
   }

 IFormatterResolver formatterResolver = options.Resolver;   var length = reader.ReadArrayHeader();
   var __ErrorCode__ = default(int);
   var __TargetId__ = default(int);

   // [2, 15] gives ErrorCode 2 and TargetId 15. A third element is skipped, and a one-element
   // array leaves TargetId at 0.
   for (int i = 0; i < length; i++)
   {
    switch (i)
    {
     case 0:
      __ErrorCode__ = reader.ReadInt32();
      break;
     case 1:
      __TargetId__ = reader.ReadInt32();
      break;
     default:
      reader.Skip();
      break;
    }
   }

   var ____result = new global::Models.Msgs.LikeRspMsg();
   ____result.ErrorCode = __ErrorCode__;
   ____result.TargetId = __TargetId__;
   return ____result;
  }
 }
}
