/*
 * Encodes a guide-finish request, which carries no fields, as an empty MessagePack array, and
 * turns any incoming array into a fresh request.
 */
using System;
using MessagePack;
namespace AppCore.Formatters.Models.Msgs
{
 public sealed class FinishGuideReqMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.FinishGuideReqMsg>
 {
  public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.FinishGuideReqMsg value, MessagePackSerializerOptions options)
  {
 IFormatterResolver formatterResolver = options.Resolver;
   writer.WriteArrayHeader(0);
  }

  public global::Models.Msgs.FinishGuideReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
  {
   if (reader.TryReadNil())
   {
    throw new InvalidOperationException("typecode is null, struct not supported");
   }

 IFormatterResolver formatterResolver = options.Resolver;   var length = reader.ReadArrayHeader();

   // Every element is skipped, so a non-empty array such as [1, "x"] still yields an empty
   // request. Only a nil in place of the array throws, in the check above.
   for (int i = 0; i < length; i++)
   {
    switch (i)
    {
     default:
      reader.Skip();
      break;
    }
   }

   var ____result = new global::Models.Msgs.FinishGuideReqMsg();
   return ____result;
  }
 }
}
