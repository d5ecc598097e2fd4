/*
 * Converts NotifyFightMatchRoundChangedMsg to and from a one-element MessagePack array whose only
 * element is its FightMatchRound. The round is written and read by the resolver's formatter for
 * that type. How the round itself is laid out depends on that formatter, not on this one.
 */
using System;
using Models;
using Models.Msgs;
using MessagePack;
using MessagePack.Formatters;


namespace AppCore.Formatters.Models.Msgs
{
    public sealed class NotifyFightMatchRoundChangedMsgFormatter : IMessagePackFormatter<NotifyFightMatchRoundChangedMsg>
    {
        public void Serialize(ref MessagePackWriter writer, NotifyFightMatchRoundChangedMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // The same options are passed down, so the nested round is encoded with the same
            // resolver and settings as the outer message.
            formatterResolver.GetFormatterWithVerify<FightMatchRound>().Serialize(ref writer, value.Round, options);
        }
    
        public NotifyFightMatchRoundChangedMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __Round__ = default(FightMatchRound);
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __Round__ = formatterResolver.GetFormatterWithVerify<FightMatchRound>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Extra elements are skipped; with an empty array Round keeps
                        // default(FightMatchRound).
                        reader.Skip();
                        break;
                }
            }
            var ____result = new global::Models.Msgs.NotifyFightMatchRoundChangedMsg();
            ____result.Round = __Round__;
            return ____result;
        }
    }
}
