/*
 * Serializes RestoreRoomRspMsg as a two-element MessagePack array of ErrorCode and Room, and reads
 * it back in the same order. Room is an object handled by the resolver's formatter for
 * Models.Room. Restoring the message therefore needs that formatter to be registered and to read
 * back what it wrote.
 */
using System;
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class RestoreRoomRspMsgFormatter : IMessagePackFormatter<RestoreRoomRspMsg>
    {
        public void Serialize(
            ref MessagePackWriter writer,
            RestoreRoomRspMsg value,
            MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;

            writer.WriteArrayHeader(2);
            // ErrorCode and Room share one line but are still two separate array entries, in that
            // order.
            writer.Write(value.ErrorCode); FormatterResolverExtensions.GetFormatterWithVerify<global::Models.Room>(formatterResolver).Serialize(ref writer, value.Room, options);
        }

        public RestoreRoomRspMsg Deserialize(
            ref MessagePackReader reader,
            MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;

            // The count read here drives the loop, so a one-entry array such as [7] gives
            // ErrorCode 7 with Room null.
            var okLength = reader.ReadArrayHeader();
            var _ErrorCode = default(int);
            global::Models.Room _Room = default(global::Models.Room);
            

            for (int i = 0; i < okLength; i++)
            {
                switch (i)
                {
                    case 0:
                        _ErrorCode = reader.ReadInt32();
                        break;
                    case 1:
                        _Room = FormatterResolverExtensions.GetFormatterWithVerify<global::Models.Room>(formatterResolver).Deserialize(ref reader, options);
                        break;
                    default:
                        // Extra entries after Room are skipped.
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.RestoreRoomRspMsg();
            ____result.ErrorCode = _ErrorCode;            ____result.Room = _Room;
            

            return ____result;
        }
    }
}
