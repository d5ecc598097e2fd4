/*
 * Converts StartFightQuickMatchRspMsg to and from a two-element MessagePack array: the int
 * ErrorCode at index 0, followed by the FightMatchRound at index 1, which the resolver's formatter
 * encodes. Deserialize maps array positions to fields, skips unknown ones, and builds the message
 * only after reading all elements.
 */
using System;
using Models;
using Models.Msgs;
using MessagePack;
using MessagePack.Formatters;


namespace AppCore.Formatters.Models.Msgs
{
    public sealed class StartFightQuickMatchRspMsgFormatter : IMessagePackFormatter<StartFightQuickMatchRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, StartFightQuickMatchRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            // Written as a compact MessagePack integer; a negative ErrorCode is encoded as a
            // signed value and still reads back through ReadInt32.
            writer.Write(value.ErrorCode);
            formatterResolver.GetFormatterWithVerify<FightMatchRound>().Serialize(ref writer, value.Round, options);
        }
    
        public StartFightQuickMatchRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(int);
            // Stays at its default when the array has fewer than two elements.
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
                        // Positions from 2 on are skipped.
                        reader.Skip();
                        break;
                }
            }
            var ____result = new global::Models.Msgs.StartFightQuickMatchRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            ____result.Round = __Round__;
            return ____result;
        }
    }
}
