/*
 * Converts a leave request, which carries no fields, to and from an empty MessagePack array.
 * Serialize writes only the header byte 0x90. Deserialize returns a new object after stepping over
 * whatever elements the array holds.
 */
using System;
using System.Buffers;
using MessagePack;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class LeaveRoomReqMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.LeaveRoomReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.LeaveRoomReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            
            writer.WriteArrayHeader(0);
        }

        public global::Models.Msgs.LeaveRoomReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            

            // Every element is skipped so that the reader ends after the whole array, even when a
            // sender includes values this type does not read.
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

            // The result carries no data, so two arrays of different lengths deserialize to
            // equivalent objects.
            var ____result = new global::Models.Msgs.LeaveRoomReqMsg();
            return ____result;
        }
    }
}
