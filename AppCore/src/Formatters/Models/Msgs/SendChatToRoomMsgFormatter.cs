/*
 * Serializes a SendChatToRoomMsg as a one-entry MessagePack array carrying its Content string, and
 * reads it back. Both directions go through the string formatter obtained from options.Resolver.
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
    public sealed class SendChatToRoomMsgFormatter : IMessagePackFormatter<global::Models.Msgs.SendChatToRoomMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.SendChatToRoomMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver formatterResolver = options.Resolver;
            // The count of 1 must equal the number of values written after it.
            writer.WriteArrayHeader(1);
            // GetFormatterWithVerify throws if the resolver has no string formatter.
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Content, options);
        }

        public global::Models.Msgs.SendChatToRoomMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Nil instead of an array is rejected with InvalidOperationException.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            IFormatterResolver formatterResolver = options.Resolver;
            int num = reader.ReadArrayHeader();
            string content = default(string);
            // Content comes only from index 0; other entries are skipped, and an empty array
            // leaves it null.
            for (int i = 0; i < num; i++)
            {
                int num2 = i;
                switch (num2)
                {
                    case 0:
                        content = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            return new global::Models.Msgs.SendChatToRoomMsg
            {
                Content = content
            };
        }
    }
}
