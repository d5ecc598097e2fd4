/*
 * Wraps a ReceiveChatMessageMsg's ChatMessage in a one-entry MessagePack array and unwraps it on
 * read. The ChatMessage is encoded by the formatter that options.Resolver provides, so only the
 * outer array shape is fixed here.
 */
using System;
using MessagePack;
using MessagePack.Formatters;
using Models;
using Models.Msgs;
using System.Buffers;
using AppCore.Formatters.Models;
namespace AppCore.Formatters.Models.Msgs
{
    public sealed class ReceiveChatMessageMsgFormatter : IMessagePackFormatter<global::Models.Msgs.ReceiveChatMessageMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.ReceiveChatMessageMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // GetFormatterWithVerify throws if options.Resolver has no formatter for ChatMessage.
            formatterResolver.GetFormatterWithVerify<global::Models.ChatMessage>().Serialize(ref writer, value.Message, options);
        }

        public global::Models.Msgs.ReceiveChatMessageMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Nil instead of an array is not accepted and throws.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            IFormatterResolver formatterResolver = options.Resolver;
            int num = reader.ReadArrayHeader();
            global::Models.ChatMessage message = default(global::Models.ChatMessage);
            // Index 0 is handed to the ChatMessage formatter, which consumes that whole entry;
            // later indexes are skipped, and an empty array leaves Message at its default.
            for (int i = 0; i < num; i++)
            {
                int num2 = i;
                switch (num2)
                {
                    case 0:
                        message = formatterResolver.GetFormatterWithVerify<global::Models.ChatMessage>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            return new global::Models.Msgs.ReceiveChatMessageMsg
            {
                Message = message
            };
        }
    }
}
