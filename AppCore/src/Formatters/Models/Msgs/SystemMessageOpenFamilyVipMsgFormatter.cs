/*
 * Writes a family-VIP-opened system message as a three-element MessagePack array: member id, nick
 * name and days. Deserialize reads it back by position. The two ints are written directly, and the
 * nick name goes through the resolver's string formatter, which sits between them at index 1.
 * Reordering the writes without changing the cases would put the wrong type at an index and make
 * ReadInt32 throw.
 */
using System;
using MessagePack;
namespace AppCore.Formatters.Models.Msgs
{
 public sealed class SystemMessageOpenFamilyVipMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.SystemMessageOpenFamilyVipMsg>
 {
  public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.SystemMessageOpenFamilyVipMsg value, MessagePackSerializerOptions options)
  {
   var formatterResolver = options.Resolver;
   writer.WriteArrayHeader(3);
   writer.Write(value.MemberId);
   formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.NickName, options);
   writer.Write(value.Days);
  }

  public global::Models.Msgs.SystemMessageOpenFamilyVipMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
  {
   if (reader.TryReadNil())
   {
    throw new InvalidOperationException("typecode is null, struct not supported");
   }

   var formatterResolver = options.Resolver;
   var length = reader.ReadArrayHeader();
   var __MemberId__ = default(int);
   var __NickName__ = default(string);
   var __Days__ = default(int);

   // [12, "Ann", 30] gives MemberId 12, NickName "Ann" and Days 30. An array cut after index 1
   // leaves Days at 0. Elements beyond index 2 are skipped.
   for (int i = 0; i < length; i++)
   {
    switch (i)
    {
     case 0:
      __MemberId__ = reader.ReadInt32();
      break;
     case 1:
      __NickName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
      break;
     case 2:
      __Days__ = reader.ReadInt32();
      break;
     default:
      reader.Skip();
      break;
    }
   }

   var ____result = new global::Models.Msgs.SystemMessageOpenFamilyVipMsg();
   ____result.MemberId = __MemberId__;
   ____result.NickName = __NickName__;
   ____result.Days = __Days__;
   return ____result;
  }
 }
}
