/*
 * Writes a disguise-use response as a two-element MessagePack array: an int error code, then the
 * define name via the resolver's string formatter. Deserialize reads the same positions back into
 * a new response. The int is read with ReadInt32, which throws if slot 0 is not an integer in int
 * range.
 */
using System;
using MessagePack;
namespace AppCore.Formatters.Models.Msgs
{
 public sealed class UseDisguiseRspMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.UseDisguiseRspMsg>
 {
  public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.UseDisguiseRspMsg value, MessagePackSerializerOptions options)
  {
   var formatterResolver = options.Resolver;
   writer.WriteArrayHeader(2);
   writer.Write(value.ErrorCode);
   formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DefineName, options);
  }

  public global::Models.Msgs.UseDisguiseRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
  {
   if (reader.TryReadNil())
   {
    throw new InvalidOperationException("typecode is null, struct not supported");
   }

   var formatterResolver = options.Resolver;
   var length = reader.ReadArrayHeader();
   var __ErrorCode__ = default(int);
   var __DefineName__ = default(string);

   // [4, "d1"] gives ErrorCode 4 and DefineName "d1". A missing second slot leaves DefineName
   // null, and a third slot is skipped.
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
     default:
      reader.Skip();
      break;
    }
   }

   var ____result = new global::Models.Msgs.UseDisguiseRspMsg();
   ____result.ErrorCode = __ErrorCode__;
   ____result.DefineName = __DefineName__;
   return ____result;
  }
 }
}
