/*
 * Writes TakeVipWeeklyAwardRspMsg as a one-element MessagePack array carrying the int ErrorCode
 * and reads it back by position, ignoring any trailing elements.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;
using Models.Msgs;
using System;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class TakeVipWeeklyAwardRspMsgFormatter : IMessagePackFormatter<TakeVipWeeklyAwardRspMsg>
    {

        public void Serialize(ref MessagePackWriter writer, TakeVipWeeklyAwardRspMsg value, MessagePackSerializerOptions options)
        {
            _ = options.Resolver;
            writer.WriteArrayHeader(1);
            // ErrorCode is written as a MessagePack integer and read back with ReadInt32, so any
            // int value round-trips unchanged.
            writer.Write(value.ErrorCode);
        }

        public TakeVipWeeklyAwardRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Nil throws rather than returning null.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            _ = options.Resolver;
            var length = reader.ReadArrayHeader();
            var _ErrorCode = default(int);

            // An empty array gives ErrorCode 0 and [6, 1] gives 6, the 1 being skipped.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        _ErrorCode = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new TakeVipWeeklyAwardRspMsg();
            ____result.ErrorCode = _ErrorCode;
            return ____result;
        }
    }
}
