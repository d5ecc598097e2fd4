/*
 * Converts a join response to and from a two-element MessagePack array: ErrorCode as an integer,
 * then the Room. The Room is not encoded here; both methods hand it to the formatter that
 * options.Resolver supplies for Models.Room. Its layout therefore lives with that formatter, and
 * the resolver used for reading must match the one used for writing.
 */
using System;
using System.Buffers;
using MessagePack;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class JoinRoomRspMsgFormatter : MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.JoinRoomRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.JoinRoomRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            // GetFormatterWithVerify throws when the resolver has no formatter for Models.Room, so
            // the options passed in must cover that type.
            formatterResolver.GetFormatterWithVerify<global::Models.Room>().Serialize(ref writer, value.Room, options);
        }

        public global::Models.Msgs.JoinRoomRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(System.Int32);
            // If the array has only one element, Room stays at its default value while ErrorCode
            // is still read.
            var __Room__ = default(global::Models.Room);

            for (int i = 0; i < length; i++)
            {
                var key = i;

                switch (key)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        // The nested formatter consumes the whole Room value, leaving the reader
                        // at the next element, so later positions stay aligned.
                        __Room__ = formatterResolver.GetFormatterWithVerify<global::Models.Room>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.JoinRoomRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            ____result.Room = __Room__;
            return ____result;
        }
    }
}
