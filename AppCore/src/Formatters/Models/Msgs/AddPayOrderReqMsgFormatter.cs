/*
 * Encodes a pay-order request as a three-element MessagePack array of platform id, define name and
 * raw request, and decodes the same layout back. The int is written directly. The two strings go
 * through the string formatter fetched from the options' resolver on both sides, so the resolver
 * passed in decides how text and null strings are written and read. Deserialize matches elements
 * by position and builds the result only after the loop.
 */
using System;
using MessagePack;
namespace AppCore.Formatters.Models.Msgs
{
 public sealed class AddPayOrderReqMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.AddPayOrderReqMsg>
 {
  public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.AddPayOrderReqMsg value, MessagePackSerializerOptions options)
  {
   var formatterResolver = options.Resolver;
   writer.WriteArrayHeader(3);
   writer.Write(value.PlatformId);
   formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DefineName, options);
   formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.RawRequest, options);
  }

  public global::Models.Msgs.AddPayOrderReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
  {
   if (reader.TryReadNil())
   {
    throw new InvalidOperationException("typecode is null, struct not supported");
   }

   var formatterResolver = options.Resolver;
   var length = reader.ReadArrayHeader();
   var __PlatformId__ = default(int);
   var __DefineName__ = default(string);
   var __RawRequest__ = default(string);

   // Index 0 must be an integer that fits an int, or ReadInt32 throws. With a one-element array
   // such as [2], DefineName and RawRequest stay null. Elements past index 2 are skipped.
   for (int i = 0; i < length; i++)
   {
    switch (i)
    {
     case 0:
      __PlatformId__ = reader.ReadInt32();
      break;
     case 1:
      __DefineName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
      break;
     case 2:
      __RawRequest__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
      break;
     default:
      reader.Skip();
      break;
    }
   }

   var ____result = new global::Models.Msgs.AddPayOrderReqMsg();
   ____result.PlatformId = __PlatformId__;
   ____result.DefineName = __DefineName__;
   ____result.RawRequest = __RawRequest__;
   return ____result;
  }
 }
}
