/*
 * Encodes a default-role request, which carries no fields, as an empty MessagePack array, and
 * decodes any array into a fresh request.
 */
using System;
using MessagePack;
namespace AppCore.Formatters.Models.Msgs
{
 public sealed class TakeDefaultRoleReqMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.TakeDefaultRoleReqMsg>
 {
  public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.TakeDefaultRoleReqMsg value, MessagePackSerializerOptions options)
  {
 IFormatterResolver formatterResolver = options.Resolver;
   writer.WriteArrayHeader(0);
  }

  public global::Models.Msgs.TakeDefaultRoleReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
  {
   if (reader.TryReadNil())
   {
    throw new InvalidOperationException("typecode is null, struct not supported");
   }

 IFormatterResolver formatterResolver = options.Resolver;   var length = reader.ReadArrayHeader();

   // No index has a case, so each element is skipped. [5] and [] both produce the same empty
   // request.
   for (int i = 0; i < length; i++)
   {
    switch (i)
    {
     default:
      reader.Skip();
      break;
    }
   }

   var ____result = new global::Models.Msgs.TakeDefaultRoleReqMsg();
   return ____result;
  }
 }
}
