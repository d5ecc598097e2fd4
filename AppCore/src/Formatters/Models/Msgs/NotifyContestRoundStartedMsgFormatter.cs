/*
 * Converts NotifyContestRoundStartedMsg to a four-element MessagePack array of RoundNumber,
 * ObsoleteScore, MyRank and Ranks, and rebuilds it from such an array by position. The two ints
 * are written directly and the rank values go through the resolver's formatters for ContestRank
 * and List<ContestRank>.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;
using Models.Msgs;
using System;
using System.Collections.Generic;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class NotifyContestRoundStartedMsgFormatter : IMessagePackFormatter<NotifyContestRoundStartedMsg>
    {

        public void Serialize(ref MessagePackWriter writer, NotifyContestRoundStartedMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(4);
            writer.Write(value.RoundNumber);
            writer.Write(value.ObsoleteScore);
            // GetFormatterWithVerify throws if the resolver cannot supply a formatter for the
            // type, so both ContestRank and its list must be resolvable before this message can be
            // sent or received.
            formatterResolver.GetFormatterWithVerify<ContestRank>().Serialize(ref writer, value.MyRank, options);
            formatterResolver.GetFormatterWithVerify<List<ContestRank>>().Serialize(ref writer, value.Ranks, options);
        }

        public NotifyContestRoundStartedMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var _RoundNumber = default(int);
            var _ObsoleteScore = default(int);
            var _MyRank = default(ContestRank);
            var _Ranks = default(List<ContestRank>);

            // Given [3, 120, rank, ranks] the loop sets RoundNumber 3 and ObsoleteScore 120 and
            // hands the last two elements to the nested formatters; given [3] only RoundNumber is
            // set and both rank fields remain null.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        _RoundNumber = reader.ReadInt32();
                        break;
                    case 1:
                        _ObsoleteScore = reader.ReadInt32();
                        break;
                    case 2:
                        _MyRank = formatterResolver.GetFormatterWithVerify<ContestRank>().Deserialize(ref reader, options);
                        break;
                    case 3:
                        _Ranks = formatterResolver.GetFormatterWithVerify<List<ContestRank>>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new NotifyContestRoundStartedMsg();
            ____result.RoundNumber = _RoundNumber;
            ____result.ObsoleteScore = _ObsoleteScore;
            ____result.MyRank = _MyRank;
            ____result.Ranks = _Ranks;
            return ____result;
        }
    }
}
