/*
 * Encodes TakeVipDailyAwardRspMsg as a one-element MessagePack array with its int ErrorCode and
 * decodes it by reading index 0 and skipping anything after.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;
using Models.Msgs;
using System;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class TakeVipDailyAwardRspMsgFormatter : IMessagePackFormatter<TakeVipDailyAwardRspMsg>
    {

        public void Serialize(ref MessagePackWriter writer, TakeVipDailyAwardRspMsg value, MessagePackSerializerOptions options)
        {
            _ = options.Resolver;
            writer.WriteArrayHeader(1);
            // The header count of 1 must match this single write; writing more values without
            // raising the count would corrupt the surrounding stream.
            writer.Write(value.ErrorCode);
        }

        public TakeVipDailyAwardRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            _ = options.Resolver;
            var length = reader.ReadArrayHeader();
            var _ErrorCode = default(int);

            // For [] the result has ErrorCode 0; for [2] it has 2.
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

            // The message is constructed only once the whole array has been consumed.
            var ____result = new TakeVipDailyAwardRspMsg();
            ____result.ErrorCode = _ErrorCode;
            return ____result;
        }
    }
}
