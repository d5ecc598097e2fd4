/*
 * Writes a role-fashion change response as a three-element MessagePack array: an int error code
 * followed by the role and fashion define names. Deserialize reads that layout back into a new
 * response. The error code uses the writer's int write directly. The strings go through the
 * resolver's string formatter, so the same options must reach both methods for the strings to
 * decode the way they were encoded.
 */
using System;
using MessagePack;
namespace AppCore.Formatters.Models.Msgs
{
 public sealed class ModifyRoleFashionRspMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.ModifyRoleFashionRspMsg>
 {
  public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.ModifyRoleFashionRspMsg value, MessagePackSerializerOptions options)
  {
   var formatterResolver = options.Resolver;
   writer.WriteArrayHeader(3);
   writer.Write(value.ErrorCode);
   formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.RoleDefineName, options);
   formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.FashionDefineName, options);
  }

  public global::Models.Msgs.ModifyRoleFashionRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
  {
   if (reader.TryReadNil())
   {
    throw new InvalidOperationException("typecode is null, struct not supported");
   }

   var formatterResolver = options.Resolver;
   var length = reader.ReadArrayHeader();
   var __ErrorCode__ = default(int);
   var __RoleDefineName__ = default(string);
   var __FashionDefineName__ = default(string);

   // Slot 0 must be an integer, or ReadInt32 throws. Slots 1 and 2 go to the string formatter. [0,
   // "r", "f"] gives ErrorCode 0, RoleDefineName "r" and FashionDefineName "f". Missing slots keep
   // 0 or null.
   for (int i = 0; i < length; i++)
   {
    switch (i)
    {
     case 0:
      __ErrorCode__ = reader.ReadInt32();
      break;
     case 1:
      __RoleDefineName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
      break;
     case 2:
      __FashionDefineName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
      break;
     default:
      reader.Skip();
      break;
    }
   }

   var ____result = new global::Models.Msgs.ModifyRoleFashionRspMsg();
   ____result.ErrorCode = __ErrorCode__;
   ____result.RoleDefineName = __RoleDefineName__;
   ____result.FashionDefineName = __FashionDefineName__;
   return ____result;
  }
 }
}
