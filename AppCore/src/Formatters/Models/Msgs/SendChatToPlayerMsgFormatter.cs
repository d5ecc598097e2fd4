using System;
using MessagePack;
using MessagePack.Formatters;
using Models;
using Models.Msgs;
using System.Buffers;
using AppCore.Formatters.Models;
namespace AppCore.Formatters.Models.Msgs
{
    /// <summary>
    /// Encodes a SendChatToPlayerMsg as a two-entry MessagePack array, integer ReceiverId at index
    /// 0 and Content string at index 1, and decodes that layout back. The order in Serialize must
    /// match the case numbers in Deserialize, since no keys are written.
    /// </summary>
    public sealed class SendChatToPlayerMsgFormatter : IMessagePackFormatter<global::Models.Msgs.SendChatToPlayerMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.SendChatToPlayerMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.ReceiverId);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Content, options);
        }

        public global::Models.Msgs.SendChatToPlayerMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Nil throws rather than returning null.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            IFormatterResolver formatterResolver = options.Resolver;
            int num = reader.ReadArrayHeader();
            int receiverId = default(int);
            string content = default(string);
            // Example: [5, "hi"] gives ReceiverId 5 and Content "hi"; [5] gives ReceiverId 5 with
            // Content null; a third entry is skipped.
            for (int i = 0; i < num; i++)
            {
                int num2 = i;
                switch (num2)
                {
                    case 0:
                        receiverId = reader.ReadInt32();
                        // continue bypasses the Skip below, which only unmatched indexes reach.
                        continue;
                    case 1:
                        content = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                }
                reader.Skip();
            }

            return new global::Models.Msgs.SendChatToPlayerMsg
            {
                ReceiverId = receiverId,
                Content = content
            };
        }
    }
}
