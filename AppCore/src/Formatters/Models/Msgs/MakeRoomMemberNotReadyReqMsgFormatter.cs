/*
 * Converts a request to mark a room member not ready, which carries no fields, to and from an
 * empty MessagePack array. Deserialize ignores any contents and returns a new object.
 */
using System;
using System.Buffers;
using MessagePack;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class MakeRoomMemberNotReadyReqMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.MakeRoomMemberNotReadyReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.MakeRoomMemberNotReadyReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            
            // The header is still written with zero elements, because Deserialize expects an array
            // header after its nil check and would throw on anything else.
            writer.WriteArrayHeader(0);
        }

        public global::Models.Msgs.MakeRoomMemberNotReadyReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            

            // A non-empty array is accepted: each element is skipped so the reader stays aligned
            // with whatever value follows the array.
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

            var ____result = new global::Models.Msgs.MakeRoomMemberNotReadyReqMsg();
            return ____result;
        }
    }
}
