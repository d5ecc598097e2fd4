/*
 * Converts a ResotreContestRspMsg to and from an eight-element MessagePack array whose positions
 * fix the fields: 0 ErrorCode, 1 Contest, 2 RemainingReadyTime, 3 RoundNumber, 4 Ranks, 5 MyRank,
 * 6 ObsoleteScore, 7 PendingFightCount. Integers are written and read directly. Contest, the
 * List<ContestRank> and the single ContestRank go through formatters taken from the options'
 * resolver. Deserialize reads the array by index into locals, skips anything past index 7, and
 * builds the message only after the whole array is consumed.
 */
using MessagePack;
using MessagePack.Formatters;
using System;
using System.Collections.Generic;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class ResotreContestRspMsgFormatter : IMessagePackFormatter<ResotreContestRspMsg>
    {

        public void Serialize(ref MessagePackWriter writer, ResotreContestRspMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver formatterResolver = options.Resolver;
            
            // The header must stay at eight, equal to the number of Write and Serialize calls that
            // follow. Adding a field means raising it and appending a case at index 8.
            writer.WriteArrayHeader(8);
            writer.Write(value.ErrorCode);
            formatterResolver.GetFormatterWithVerify<global::Models.Contest>().Serialize(ref writer, value.Contest, options);
            writer.Write(value.RemainingReadyTime);
            writer.Write(value.RoundNumber);
            formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.ContestRank>>().Serialize(ref writer, value.Ranks, options);
            // MyRank is a single ContestRank, written separately from the Ranks list through its
            // own formatter.
            formatterResolver.GetFormatterWithVerify<global::Models.ContestRank>().Serialize(ref writer, value.MyRank, options);
            writer.Write(value.ObsoleteScore);
            writer.Write(value.PendingFightCount);
        }

        public ResotreContestRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            IFormatterResolver formatterResolver = options.Resolver;
            
            int num = reader.ReadArrayHeader();
            int errorCode = 0;
            global::Models.Contest contest = default;
            int remainingReadyTime = 0;
            int roundNumber = 0;
            List<global::Models.ContestRank> ranks = default;
            // Object fields start at their default value and integers at 0. A shorter array from a
            // sender with fewer fields fills only what it carries: four elements set ErrorCode,
            // Contest, RemainingReadyTime and RoundNumber, and leave Ranks, MyRank, ObsoleteScore
            // and PendingFightCount unset.
            global::Models.ContestRank myRank = default;
            int obsoleteScore = 0;
            int pendingFightCount = 0;
            

            for (int i = 0; i < num; i++)
            {
                switch (i)
                {
					case 0:
						errorCode = reader.ReadInt32();
						break;
					case 1:
						contest = formatterResolver.GetFormatterWithVerify<global::Models.Contest>().Deserialize(ref reader, options);
						break;
					case 2:
						remainingReadyTime = reader.ReadInt32();
						break;
					case 3:
						roundNumber = reader.ReadInt32();
						break;
					case 4:
						ranks = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.ContestRank>>().Deserialize(ref reader, options);
						break;
					case 5:
						myRank = formatterResolver.GetFormatterWithVerify<global::Models.ContestRank>().Deserialize(ref reader, options);
						break;
					case 6:
						obsoleteScore = reader.ReadInt32();
						break;
					case 7:
						pendingFightCount = reader.ReadInt32();
						break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var result = new global::Models.Msgs.ResotreContestRspMsg();
            result.ErrorCode = errorCode;
            result.Contest = contest;
            result.RemainingReadyTime = remainingReadyTime;
            result.RoundNumber = roundNumber;
            result.Ranks = ranks;
            result.MyRank = myRank;
            result.ObsoleteScore = obsoleteScore;
            result.PendingFightCount = pendingFightCount;
            return result;
        }

    }
}
