/*
 * Writes a guide-finish response as a one-element MessagePack array holding the error code, and
 * reads it back by position into a new response object.
 */
using System;
using MessagePack;
namespace AppCore.Formatters.Models.Msgs
{
 public sealed class FinishGuideRspMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.FinishGuideRspMsg>
 {
  public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.FinishGuideRspMsg value, MessagePackSerializerOptions options)
  {
 IFormatterResolver formatterResolver = options.Resolver;
   writer.WriteArrayHeader(1);
   writer.Write(value.ErrorCode);
  }

  public global::Models.Msgs.FinishGuideRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
  {
   // A nil where the array should be throws rather than returning null.
   if (reader.TryReadNil())
   {
    throw new InvalidOperationException("typecode is null, struct not supported");
   }

 IFormatterResolver formatterResolver = options.Resolver;   var length = reader.ReadArrayHeader();
   var __ErrorCode__ = default(int);

   // Index 0 fills ErrorCode and later elements are skipped. An empty array leaves ErrorCode at 0,
   // which looks the same as an explicit 0.
   for (int i = 0; i < length; i++)
   {
    switch (i)
    {
     case 0:
      __ErrorCode__ = reader.ReadInt32();
      break;
     default:
      reader.Skip();
      break;
    }
   }

   var ____result = new global::Models.Msgs.FinishGuideRspMsg();
   ____result.ErrorCode = __ErrorCode__;
   return ____result;
  }
 }
}
