/*
 * Converts a ChatMessage to and from a three-element MessagePack array that holds its chat type,
 * sender and text, in that order and identified only by position. The sender is a nested
 * ChatContact, written and read through whatever formatter the resolver holds for that type, so
 * its encoding sits inside this array as element 1. A null message travels as nil.
 */
using System.Buffers;
using Common;
using MessagePack;
using MessagePack.Formatters;
using MessagePack.Resolvers;
using Models;

namespace AppCore.Formatters.Models
{
    public sealed class ChatMessageFormatter : IMessagePackFormatter<global::Models.ChatMessage>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.ChatMessage value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }
            
            var resolver = options.Resolver;
            // There are three elements: index 0 is ChatType, 1 is Sender and 2 is Content. The
            // switch cases in Deserialize rely on this order.
            writer.WriteArrayHeader(3);
            
            resolver.GetFormatterWithVerify<global::Models.ChatType>().Serialize(ref writer, value.ChatType, options);
            // The sender's entire encoding must occupy exactly one element so that Content stays
            // at index 2.
            resolver.GetFormatterWithVerify<global::Models.ChatContact>().Serialize(ref writer, value.Sender, options);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Content, options);
        }
        
        public global::Models.ChatMessage Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }
            
            var resolver = options.Resolver;
            // If the array has fewer than three elements, the missing ones keep the defaults set
            // below; for example, a length of 2 yields a message with a null Content.
            var _length = reader.ReadArrayHeader();
            var chatType = default(global::Models.ChatType);
            global::Models.ChatContact sender = null;
            string content = null;
            for (var i = 0; i < _length; i++)
            {
                switch (i)
                {
                case 0:
                    chatType = resolver.GetFormatterWithVerify<global::Models.ChatType>().Deserialize(ref reader, options);
                    break;
                case 1:
                    // The nested contact is read in full here, so the reader is already past it
                    // when case 2 reads Content.
                    sender = resolver.GetFormatterWithVerify<global::Models.ChatContact>().Deserialize(ref reader, options);
                    break;
                case 2:
                    content = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                    break;
                default:
                    reader.Skip();
                    break;
                }
            }
            
            return new global::Models.ChatMessage
            {
                ChatType = chatType,
                Sender = sender,
                Content = content,
            };
        }
    }
}
