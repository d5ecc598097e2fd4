/*
 * Converts StartFightMatchRspMsg to and from a two-element MessagePack array: the int ErrorCode at
 * index 0 and the FightMatchRound at index 1. The round is handled by the resolver's formatter.
 * These positions form the wire layout, so Serialize and Deserialize must keep the same order.
 */
using System;
using Models;
using Models.Msgs;
using MessagePack;
using MessagePack.Formatters;


namespace AppCore.Formatters.Models.Msgs
{
    public sealed class StartFightMatchRspMsgFormatter : IMessagePackFormatter<StartFightMatchRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, StartFightMatchRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            // Throws at lookup if the resolver has no formatter for FightMatchRound.
            formatterResolver.GetFormatterWithVerify<FightMatchRound>().Serialize(ref writer, value.Round, options);
        }
    
        public StartFightMatchRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(int);
            // Keeps default(FightMatchRound) if the array ends after ErrorCode, for example when
            // its length is 1.
            var __Round__ = default(FightMatchRound);
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        __Round__ = formatterResolver.GetFormatterWithVerify<FightMatchRound>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Elements beyond index 1 are skipped.
                        reader.Skip();
                        break;
                }
            }
            var ____result = new global::Models.Msgs.StartFightMatchRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            ____result.Round = __Round__;
            return ____result;
        }
    }
}
