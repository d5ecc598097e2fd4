/*
 * Encodes a role-fashion change request as a two-element MessagePack array of strings, role define
 * name then fashion define name, and decodes it back. Both strings go through the string formatter
 * that the options' resolver returns, in Serialize and in Deserialize alike. The decoded values
 * are held in locals and copied into a new request only after the whole array is read.
 */
using System;
using MessagePack;
namespace AppCore.Formatters.Models.Msgs
{
 public sealed class ModifyRoleFashionReqMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.ModifyRoleFashionReqMsg>
 {
  public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.ModifyRoleFashionReqMsg value, MessagePackSerializerOptions options)
  {
   var formatterResolver = options.Resolver;
   writer.WriteArrayHeader(2);
   formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.RoleDefineName, options);
   formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.FashionDefineName, options);
  }

  public global::Models.Msgs.ModifyRoleFashionReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
  {
   if (reader.TryReadNil())
   {
    throw new InvalidOperationException("typecode is null, struct not supported");
   }

   var formatterResolver = options.Resolver;
   var length = reader.ReadArrayHeader();
   var __RoleDefineName__ = default(string);
   var __FashionDefineName__ = default(string);

   // Given ["r1", "f2"], RoleDefineName is "r1" and FashionDefineName is "f2". A one-element array
   // leaves FashionDefineName null, and extra slots are skipped.
   for (int i = 0; i < length; i++)
   {
    switch (i)
    {
     case 0:
      __RoleDefineName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
      break;
     case 1:
      __FashionDefineName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
      break;
     default:
      reader.Skip();
      break;
    }
   }

   var ____result = new global::Models.Msgs.ModifyRoleFashionReqMsg();
   ____result.RoleDefineName = __RoleDefineName__;
   ____result.FashionDefineName = __FashionDefineName__;
   return ____result;
  }
 }
}
