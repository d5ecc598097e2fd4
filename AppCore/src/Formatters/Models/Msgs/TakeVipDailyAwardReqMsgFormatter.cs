/*
 * Handles TakeVipDailyAwardReqMsg, which has no fields, by writing an empty MessagePack array and,
 * on read, discarding each element of the incoming array before returning a new message.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;
using Models.Msgs;
using System;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class TakeVipDailyAwardReqMsgFormatter : IMessagePackFormatter<TakeVipDailyAwardReqMsg>
    {

        public void Serialize(ref MessagePackWriter writer, TakeVipDailyAwardReqMsg value, MessagePackSerializerOptions options)
        {
            _ = options.Resolver;
            writer.WriteArrayHeader(0);
        }

        public TakeVipDailyAwardReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Nil is not accepted: it throws InvalidOperationException instead of producing null.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            _ = options.Resolver;
            var length = reader.ReadArrayHeader();
            // Skipping rather than failing lets arrays like [0] decode.
            for (int i = 0; i < length; i++)
            {
                reader.Skip();
            }

            var ____result = new TakeVipDailyAwardReqMsg();

            return ____result;
        }
    }
}
