/*
 * Converts a MessageBoardSendReqMsg to and from a two-element MessagePack array: the integer
 * ReceiverId, then the Content string through the resolver's string formatter. Deserialize matches
 * fields by position, so reordering the writes would break reading, because index 0 is read as an
 * integer.
 */
using Models.Msgs;
using MessagePack;
using MessagePack.Formatters;
using System;
using Models;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class MessageBoardSendReqMsgFormatter : IMessagePackFormatter<MessageBoardSendReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, MessageBoardSendReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.ReceiverId);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Content, options);
        }

        public MessageBoardSendReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
if (reader.TryReadNil())
{
    throw new InvalidOperationException("typecode is null, struct not supported");
}

var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ReceiverId__ = default(int);
            var __Content__ = default(string);

            // For example, [7, "hi", true] sets ReceiverId 7 and Content "hi" and skips the third
            // element. The array [7] leaves Content null.
            for (int i = 0; i < length; i++)
            {
                switch (i)
    {
        case 0:
            __ReceiverId__ = reader.ReadInt32();
            break;
        case 1:
            __Content__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
            break;
        default:
            reader.Skip();
            break;
    }
            }

            var ____result = new MessageBoardSendReqMsg();
            ____result.ReceiverId = __ReceiverId__;
            ____result.Content = __Content__;
            return ____result;
        }
    }
}
