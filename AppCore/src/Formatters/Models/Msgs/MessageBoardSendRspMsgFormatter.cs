/*
 * Converts a MessageBoardSendRspMsg to and from a one-element MessagePack array holding just the
 * integer ErrorCode.
 */
using Models.Msgs;
using MessagePack;
using MessagePack.Formatters;
using System;
using Models;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class MessageBoardSendRspMsgFormatter : IMessagePackFormatter<MessageBoardSendRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, MessageBoardSendRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.ErrorCode);
        }

        public MessageBoardSendRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
// A nil in place of the array throws InvalidOperationException, so this method never returns null.
if (reader.TryReadNil())
{
    throw new InvalidOperationException("typecode is null, struct not supported");
}

var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(int);

            // A zero-length array gives ErrorCode 0, and any element after index 0 is skipped.
            for (int i = 0; i < length; i++)
            {
                switch (i)
    {
        case 0:
            __ErrorCode__ = reader.ReadInt32();
            break;
        default:
            reader.Skip();
            break;
    }
            }

            var ____result = new MessageBoardSendRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            return ____result;
        }
    }
}
