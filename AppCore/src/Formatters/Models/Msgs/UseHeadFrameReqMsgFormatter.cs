/*
 * Converts a head-frame-use request to and from a one-element MessagePack array holding the define
 * name. The string goes through the formatter that the options' resolver returns for string on
 * both the write and the read side.
 */
using System;
using MessagePack;
namespace AppCore.Formatters.Models.Msgs
{
 public sealed class UseHeadFrameReqMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.UseHeadFrameReqMsg>
 {
  public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.UseHeadFrameReqMsg value, MessagePackSerializerOptions options)
  {
   var formatterResolver = options.Resolver;
   writer.WriteArrayHeader(1);
   formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DefineName, options);
  }

  public global::Models.Msgs.UseHeadFrameReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
  {
   if (reader.TryReadNil())
   {
    throw new InvalidOperationException("typecode is null, struct not supported");
   }

   var formatterResolver = options.Resolver;
   var length = reader.ReadArrayHeader();
   var __DefineName__ = default(string);

   // Only index 0 is mapped, to DefineName. An empty array leaves it null, and any further
   // elements are skipped.
   for (int i = 0; i < length; i++)
   {
    switch (i)
    {
     case 0:
      __DefineName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
      break;
     default:
      reader.Skip();
      break;
    }
   }

   var ____result = new global::Models.Msgs.UseHeadFrameReqMsg();
   ____result.DefineName = __DefineName__;
   return ____result;
  }
 }
}
