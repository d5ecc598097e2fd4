/*
 * Converts a disguise-use request to and from a one-element MessagePack array holding the define
 * name. The string is written and read through the formatter that the options' resolver returns
 * for string, and the decoded value is copied into a new request after the loop.
 */
using System;
using MessagePack;
namespace AppCore.Formatters.Models.Msgs
{
 public sealed class UseDisguiseReqMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.UseDisguiseReqMsg>
 {
  public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.UseDisguiseReqMsg value, MessagePackSerializerOptions options)
  {
   var formatterResolver = options.Resolver;
   writer.WriteArrayHeader(1);
   formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DefineName, options);
  }

  public global::Models.Msgs.UseDisguiseReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
  {
   if (reader.TryReadNil())
   {
    throw new InvalidOperationException("typecode is null, struct not supported");
   }

   var formatterResolver = options.Resolver;
   var length = reader.ReadArrayHeader();
   var __DefineName__ = default(string);

   // Index 0 sets DefineName. An empty array leaves it null, and elements after the first are
   // skipped.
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

   var ____result = new global::Models.Msgs.UseDisguiseReqMsg();
   ____result.DefineName = __DefineName__;
   return ____result;
  }
 }
}
