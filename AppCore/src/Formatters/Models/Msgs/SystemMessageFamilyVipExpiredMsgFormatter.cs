/*
 * Encodes a family-VIP-expired system message, which has no fields, as an empty MessagePack array,
 * and decodes any array into a new message.
 */
using System;
using MessagePack;
namespace AppCore.Formatters.Models.Msgs
{
 public sealed class SystemMessageFamilyVipExpiredMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.SystemMessageFamilyVipExpiredMsg>
 {
  public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.SystemMessageFamilyVipExpiredMsg value, MessagePackSerializerOptions options)
  {
   var formatterResolver = options.Resolver;
   writer.WriteArrayHeader(0);
  }

  public global::Models.Msgs.SystemMessageFamilyVipExpiredMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
  {
   if (reader.TryReadNil())
   {
    throw new InvalidOperationException("typecode is null, struct not supported");
   }

   var formatterResolver = options.Resolver;
   var length = reader.ReadArrayHeader();

   // The loop skips every element, so the length only decides how much is consumed from the
   // reader. A nil instead of an array throws above.
   for (int i = 0; i < length; i++)
   {
    switch (i)
    {
     default:
      reader.Skip();
      break;
    }
   }

   var ____result = new global::Models.Msgs.SystemMessageFamilyVipExpiredMsg();
   return ____result;
  }
 }
}
