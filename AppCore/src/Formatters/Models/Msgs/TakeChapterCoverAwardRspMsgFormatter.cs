/*
 * Writes a chapter-cover award response as a two-element MessagePack array: an int error code,
 * then the define name through the resolver's string formatter. Deserialize reads the same order
 * back into a new response. The positions in Serialize and the case labels in Deserialize must
 * match.
 */
using System;
using MessagePack;
namespace AppCore.Formatters.Models.Msgs
{
 public sealed class TakeChapterCoverAwardRspMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.TakeChapterCoverAwardRspMsg>
 {
  public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.TakeChapterCoverAwardRspMsg value, MessagePackSerializerOptions options)
  {
   var formatterResolver = options.Resolver;
   writer.WriteArrayHeader(2);
   writer.Write(value.ErrorCode);
   formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DefineName, options);
  }

  public global::Models.Msgs.TakeChapterCoverAwardRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
  {
   if (reader.TryReadNil())
   {
    throw new InvalidOperationException("typecode is null, struct not supported");
   }

   var formatterResolver = options.Resolver;
   var length = reader.ReadArrayHeader();
   var __ErrorCode__ = default(int);
   var __DefineName__ = default(string);

   // [0, "c3"] gives ErrorCode 0 and DefineName "c3". A one-element array leaves DefineName null.
   // Elements past index 1 are skipped.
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

   var ____result = new global::Models.Msgs.TakeChapterCoverAwardRspMsg();
   ____result.ErrorCode = __ErrorCode__;
   ____result.DefineName = __DefineName__;
   return ____result;
  }
 }
}
