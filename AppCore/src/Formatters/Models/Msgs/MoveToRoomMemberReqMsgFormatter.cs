/*
 * Converts a move request to and from a two-element MessagePack array of 32-bit integers in the
 * order Union, Index. Deserialize maps array positions back to these two fields, so the order
 * written in Serialize must match the cases read below.
 */
using System;
using System.Buffers;
using MessagePack;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class MoveToRoomMemberReqMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.MoveToRoomMemberReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.MoveToRoomMemberReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            
            writer.WriteArrayHeader(2);
            // Union goes first and Index second. For example, Union 1 and Index 3 encode as 0x92
            // 0x01 0x03.
            writer.Write(value.Union);
            writer.Write(value.Index);
        }

        public global::Models.Msgs.MoveToRoomMemberReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                // A nil value cannot become a request and is rejected by throwing.
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __Union__ = default(System.Int32);
            var __Index__ = default(System.Int32);

            // A one-element array fills only Union and leaves Index at 0, while elements beyond
            // position 1 are skipped.
            for (int i = 0; i < length; i++)
            {
                var key = i;

                switch (key)
                {
                    case 0:
                        __Union__ = reader.ReadInt32();
                        break;
                    case 1:
                        __Index__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.MoveToRoomMemberReqMsg();
            ____result.Union = __Union__;
            ____result.Index = __Index__;
            return ____result;
        }
    }
}
