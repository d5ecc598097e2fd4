/*
 * Serializes NotifyContestSettlementMsg as a three-element MessagePack array: the Ranks list, the
 * MyRank entry and the int PendingFightCount. Nested rank values go through the options' resolver,
 * the count is written directly, and Deserialize restores each field from its array position,
 * skipping any extra elements.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;
using Models.Msgs;
using System;
using System.Collections.Generic;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class NotifyContestSettlementMsgFormatter : IMessagePackFormatter<NotifyContestSettlementMsg>
    {

        public void Serialize(ref MessagePackWriter writer, NotifyContestSettlementMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(3);
            formatterResolver.GetFormatterWithVerify<List<ContestRank>>().Serialize(ref writer, value.Ranks, options);
            formatterResolver.GetFormatterWithVerify<ContestRank>().Serialize(ref writer, value.MyRank, options);
            // PendingFightCount must stay at index 2 to line up with case 2 in Deserialize.
            writer.Write(value.PendingFightCount);
        }

        public NotifyContestSettlementMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil message is refused with an exception rather than returned as null.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var _Ranks = default(List<ContestRank>);
            // Stays null unless the array reaches index 1.
            var _MyRank = default(ContestRank);
            var _PendingFightCount = default(int);

            // For [ranks, rank] the count remains 0; for [ranks, rank, 2, x] it becomes 2 and the
            // fourth element is skipped.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        _Ranks = formatterResolver.GetFormatterWithVerify<List<ContestRank>>().Deserialize(ref reader, options);
                        break;
                    case 1:
                        _MyRank = formatterResolver.GetFormatterWithVerify<ContestRank>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        _PendingFightCount = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new NotifyContestSettlementMsg();
            ____result.Ranks = _Ranks;
            ____result.MyRank = _MyRank;
            ____result.PendingFightCount = _PendingFightCount;
            return ____result;
        }
    }
}
