/*
 * Converts a chapter-cover award request to and from a one-element MessagePack array whose slot 0
 * is the define name. The define name is written and read through the string formatter that the
 * options' resolver supplies.
 */
using System;
using MessagePack;
namespace AppCore.Formatters.Models.Msgs
{
 public sealed class TakeChapterCoverAwardReqMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.TakeChapterCoverAwardReqMsg>
 {
  public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.TakeChapterCoverAwardReqMsg value, MessagePackSerializerOptions options)
  {
   var formatterResolver = options.Resolver;
   writer.WriteArrayHeader(1);
   formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DefineName, options);
  }

  public global::Models.Msgs.TakeChapterCoverAwardReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
  {
   if (reader.TryReadNil())
   {
    throw new InvalidOperationException("typecode is null, struct not supported");
   }

   var formatterResolver = options.Resolver;
   var length = reader.ReadArrayHeader();
   var __DefineName__ = default(string);

   // Index 0 sets DefineName and later elements are skipped. An empty array leaves DefineName null
   // rather than empty.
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

   var ____result = new global::Models.Msgs.TakeChapterCoverAwardReqMsg();
   ____result.DefineName = __DefineName__;
   return ____result;
  }
 }
}
