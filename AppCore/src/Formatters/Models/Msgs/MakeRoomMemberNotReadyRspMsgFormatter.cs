/*
 * Converts the response to a not-ready request to and from a one-element MessagePack array that
 * holds ErrorCode as a 32-bit integer.
 */
using System;
using System.Buffers;
using MessagePack;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class MakeRoomMemberNotReadyRspMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.MakeRoomMemberNotReadyRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.MakeRoomMemberNotReadyRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            
            writer.WriteArrayHeader(1);
            // For example, ErrorCode 5 encodes as 0x91 0x05, a one-element fixarray header and a
            // positive fixint.
            writer.Write(value.ErrorCode);
        }

        public global::Models.Msgs.MakeRoomMemberNotReadyRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                // Nil is rejected by throwing, so a caller never gets a response object built from
                // missing data.
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(System.Int32);

            // ReadInt32 accepts any MessagePack integer encoding whose value fits in 32 bits.
            // Elements after position 0 are skipped, and an empty array leaves ErrorCode at 0.
            for (int i = 0; i < length; i++)
            {
                var key = i;

                switch (key)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.MakeRoomMemberNotReadyRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            return ____result;
        }
    }
}
