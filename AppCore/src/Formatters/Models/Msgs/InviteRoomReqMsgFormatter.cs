/*
 * Converts an invite request to and from a MessagePack array of three 32-bit integers in the order
 * InvitedUserId, Union, Index. Serialize writes the array header and then the fields in that
 * order. Deserialize reads them back by array position alone, so both methods must keep the same
 * order or values land in the wrong fields.
 */
using System;
using System.Buffers;
using MessagePack;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class InviteRoomReqMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.InviteRoomReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.InviteRoomReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            
            // With InvitedUserId 7, Union 1 and Index 2, the output is 0x93 0x07 0x01 0x02: a
            // three-element fixarray header followed by three positive fixints.
            writer.WriteArrayHeader(3);
            writer.Write(value.InvitedUserId);
            writer.Write(value.Union);
            writer.Write(value.Index);
        }

        public global::Models.Msgs.InviteRoomReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil where the array should be ends in an exception instead of a returned object.
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __InvitedUserId__ = default(System.Int32);
            var __Union__ = default(System.Int32);
            var __Index__ = default(System.Int32);

            // The array position is the key. Positions past 2 are skipped, and a shorter array
            // leaves the missing fields at 0.
            for (int i = 0; i < length; i++)
            {
                var key = i;

                switch (key)
                {
                    case 0:
                        __InvitedUserId__ = reader.ReadInt32();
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

            var ____result = new global::Models.Msgs.InviteRoomReqMsg();
            ____result.InvitedUserId = __InvitedUserId__;
            ____result.Union = __Union__;
            ____result.Index = __Index__;
            return ____result;
        }
    }
}
