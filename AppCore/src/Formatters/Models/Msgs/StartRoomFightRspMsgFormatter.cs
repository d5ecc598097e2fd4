/*
 * Writes StartRoomFightRspMsg as a one-element MessagePack array holding ErrorCode, and reads the
 * same shape back by index.
 */
using System;
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class StartRoomFightRspMsgFormatter : IMessagePackFormatter<StartRoomFightRspMsg>
    {
        public void Serialize(
            ref MessagePackWriter writer,
            StartRoomFightRspMsg value,
            MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;

            writer.WriteArrayHeader(1);
            // value is read without a check, so it must not be null.
            writer.Write(value.ErrorCode);
        }

        public StartRoomFightRspMsg Deserialize(
            ref MessagePackReader reader,
            MessagePackSerializerOptions options)
        {
            // A nil throws InvalidOperationException instead of producing a null message.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;

            var length = reader.ReadArrayHeader();
            // Left at 0 if the array is empty.
            var _ErrorCode = default(int);
            

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // ReadInt32 throws on values that are not integers or are out of int
                        // range.
                        _ErrorCode = reader.ReadInt32();
                        break;
                    default:
                        // Entries after index 0 are skipped so that the reader ends past the whole
                        // array.
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.StartRoomFightRspMsg();
            ____result.ErrorCode = _ErrorCode;
            

            return ____result;
        }
    }
}
