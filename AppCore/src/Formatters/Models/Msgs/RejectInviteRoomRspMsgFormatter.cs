/*
 * Writes RejectInviteRoomRspMsg as a one-element MessagePack array holding ErrorCode, and rebuilds
 * the message from such an array by index.
 */
using System;
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class RejectInviteRoomRspMsgFormatter : IMessagePackFormatter<RejectInviteRoomRspMsg>
    {
        public void Serialize(
            ref MessagePackWriter writer,
            RejectInviteRoomRspMsg value,
            MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;

            writer.WriteArrayHeader(1);
            // value must not be null, because its property is read without a check.
            writer.Write(value.ErrorCode);
        }

        public RejectInviteRoomRspMsg Deserialize(
            ref MessagePackReader reader,
            MessagePackSerializerOptions options)
        {
            // A nil input is rejected with InvalidOperationException instead of returning null.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;

            var length = reader.ReadArrayHeader();
            var _ErrorCode = default(int);
            

            // For [], nothing is read and ErrorCode stays 0; for [1, 2], only the 1 is used.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // Throws when the entry is not an integer in int range.
                        _ErrorCode = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.RejectInviteRoomRspMsg();
            ____result.ErrorCode = _ErrorCode;
            

            return ____result;
        }
    }
}
