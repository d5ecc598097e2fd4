/*
 * Converts a join request to and from a three-element MessagePack array in the order RoomId,
 * Union, Index. RoomId is a 64-bit integer and the other two are 32-bit. Deserialize maps each
 * array position back to the field written there, and both methods must keep that order.
 */
using System;
using System.Buffers;
using MessagePack;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class JoinRoomReqMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.JoinRoomReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.JoinRoomReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            
            writer.WriteArrayHeader(3);
            // The writer chooses the shortest integer encoding, so a small RoomId such as 12 still
            // takes one byte, while larger ids grow up to nine bytes.
            writer.Write(value.RoomId);
            writer.Write(value.Union);
            writer.Write(value.Index);
        }

        public global::Models.Msgs.JoinRoomReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __RoomId__ = default(System.Int64);
            var __Union__ = default(System.Int32);
            var __Index__ = default(System.Int32);

            for (int i = 0; i < length; i++)
            {
                var key = i;

                switch (key)
                {
                    case 0:
                        // Position 0 is read as Int64 to match the 64-bit RoomId. Reading it as
                        // Int32 would overflow for any id above 2147483647.
                        __RoomId__ = reader.ReadInt64();
                        break;
                    case 1:
                        __Union__ = reader.ReadInt32();
                        break;
                    case 2:
                        __Index__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            // Fields missing from a short array keep their defaults, so an empty array gives
            // RoomId 0, Union 0 and Index 0.
            var ____result = new global::Models.Msgs.JoinRoomReqMsg();
            ____result.RoomId = __RoomId__;
            ____result.Union = __Union__;
            ____result.Index = __Index__;
            return ____result;
        }
    }
}
