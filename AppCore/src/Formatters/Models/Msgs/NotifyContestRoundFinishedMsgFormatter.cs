/*
 * Maps NotifyContestRoundFinishedMsg to a five-element MessagePack array: the Ranks list, the
 * MyRank entry, then the IsObsoleted, IsOver and IsBeforeOver flags, in that order. The two rank
 * values are delegated to formatters obtained from the options' resolver, while the booleans are
 * written and read directly. Deserialize assigns fields purely by array index, so the write order
 * in Serialize defines the format.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;
using Models.Msgs;
using System;
using System.Collections.Generic;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class NotifyContestRoundFinishedMsgFormatter : IMessagePackFormatter<NotifyContestRoundFinishedMsg>
    {

        public void Serialize(ref MessagePackWriter writer, NotifyContestRoundFinishedMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(5);
            // Ranks comes before MyRank here, the reverse of the round-started message's order, so
            // the two layouts cannot be interchanged.
            formatterResolver.GetFormatterWithVerify<List<ContestRank>>().Serialize(ref writer, value.Ranks, options);
            formatterResolver.GetFormatterWithVerify<ContestRank>().Serialize(ref writer, value.MyRank, options);
            writer.Write(value.IsObsoleted);
            writer.Write(value.IsOver);
            writer.Write(value.IsBeforeOver);
        }

        public NotifyContestRoundFinishedMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            // The resolver is fetched once and reused for both nested formatter lookups.
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // Both rank locals stay null if the array is too short to reach them.
            var _Ranks = default(List<ContestRank>);
            var _MyRank = default(ContestRank);
            var _IsObsoleted = default(bool);
            var _IsOver = default(bool);
            var _IsBeforeOver = default(bool);

            // A three-element array such as [ranks, rank, true] sets Ranks, MyRank and
            // IsObsoleted, while IsOver and IsBeforeOver stay false; elements past index 4 are
            // skipped.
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
                        _IsObsoleted = reader.ReadBoolean();
                        break;
                    case 3:
                        _IsOver = reader.ReadBoolean();
                        break;
                    case 4:
                        _IsBeforeOver = reader.ReadBoolean();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new NotifyContestRoundFinishedMsg();
            ____result.Ranks = _Ranks;
            ____result.MyRank = _MyRank;
            ____result.IsObsoleted = _IsObsoleted;
            ____result.IsOver = _IsOver;
            ____result.IsBeforeOver = _IsBeforeOver;
            return ____result;
        }
    }
}
