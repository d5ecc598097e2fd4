/*
 * Writes a pay-order response as a three-element MessagePack array of error code, define name and
 * raw result, and reads that layout back into a new response. The error code is written as a plain
 * int. Both strings use the resolver's string formatter in Serialize and in Deserialize, so they
 * round-trip through the same formatter. Positions, not names, tie each element to its property.
 */
using System;
using MessagePack;
namespace AppCore.Formatters.Models.Msgs
{
 public sealed class AddPayOrderRspMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.AddPayOrderRspMsg>
 {
  public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.AddPayOrderRspMsg value, MessagePackSerializerOptions options)
  {
   var formatterResolver = options.Resolver;
   writer.WriteArrayHeader(3);
   writer.Write(value.ErrorCode);
   formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DefineName, options);
   formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.RawResult, options);
  }

  public global::Models.Msgs.AddPayOrderRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
  {
   if (reader.TryReadNil())
   {
    throw new InvalidOperationException("typecode is null, struct not supported");
   }

   var formatterResolver = options.Resolver;
   var length = reader.ReadArrayHeader();
   var __ErrorCode__ = default(int);
   var __DefineName__ = default(string);
   var __RawResult__ = default(string);

   // Given [0, "a", "b"], ErrorCode is 0, DefineName is "a" and RawResult is "b". Missing trailing
   // slots keep their defaults of 0 or null, and any extra slots are skipped.
   for (int i = 0; i < length; i++)
   {
    switch (i)
    {
     case 0:
      __ErrorCode__ = reader.ReadInt32();
      break;
     case 1:
      __DefineName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
      break;
     case 2:
      __RawResult__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
      break;
     default:
      reader.Skip();
      break;
    }
   }

   var ____result = new global::Models.Msgs.AddPayOrderRspMsg();
   ____result.ErrorCode = __ErrorCode__;
   ____result.DefineName = __DefineName__;
   ____result.RawResult = __RawResult__;
   return ____result;
  }
 }
}
