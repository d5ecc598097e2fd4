/*
 * Converts a notice that a room member is no longer ready to and from a one-element MessagePack
 * array that holds UserId as a 32-bit integer. Deserialize reads position 0 back into UserId.
 */
using System;
using System.Buffers;
using MessagePack;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class NotifyMakeRoomMemberNotReadyMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.NotifyMakeRoomMemberNotReadyMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.NotifyMakeRoomMemberNotReadyMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            
            writer.WriteArrayHeader(1);
            // For example, UserId 42 encodes as 0x91 0x2A, a one-element header and a positive
            // fixint.
            writer.Write(value.UserId);
        }

        public global::Models.Msgs.NotifyMakeRoomMemberNotReadyMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                // Throws on nil so a notice with UserId 0 is never produced from missing input.
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __UserId__ = default(System.Int32);

            // Position 0 fills UserId, and any further elements are skipped. An empty array leaves
            // UserId at 0.
            for (int i = 0; i < length; i++)
            {
                var key = i;

                switch (key)
                {
                    case 0:
                        __UserId__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.NotifyMakeRoomMemberNotReadyMsg();
            ____result.UserId = __UserId__;
            return ____result;
        }
    }
}
