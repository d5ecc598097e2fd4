/*
 * Converts a request to mark a room member ready, which has no fields, to and from an empty
 * MessagePack array. Deserialize ignores anything inside and returns a fresh object.
 */
using System;
using System.Buffers;
using MessagePack;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class MakeRoomMemberReadyReqMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.MakeRoomMemberReadyReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.MakeRoomMemberReadyReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            
            // Zero elements are declared so the output is the single byte 0x90, which Deserialize
            // reads back as an empty array.
            writer.WriteArrayHeader(0);
        }

        public global::Models.Msgs.MakeRoomMemberReadyReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            

            // Extra elements from a sender are skipped one by one, so the reader ends past the
            // array instead of part-way inside it.
            for (int i = 0; i < length; i++)
            {
                var key = i;

                switch (key)
                {
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.MakeRoomMemberReadyReqMsg();
            return ____result;
        }
    }
}
