/*
 * Converts a GetAchievementRecordsRspMsg to and from a two-element MessagePack array: ErrorCode
 * first, then the AchievementRecords dictionary keyed by string. The dictionary is encoded by
 * whatever formatter the options' resolver supplies for it, so this class fixes only the outer
 * layout.
 */
using Models.Msgs;
using MessagePack;
using MessagePack.Formatters;
using System;
using Models;
using System.Collections.Generic;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class GetAchievementRecordsRspMsgFormatter : IMessagePackFormatter<GetAchievementRecordsRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, GetAchievementRecordsRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            // Position 1 must stay the dictionary, because Deserialize reads index 1 with the same
            // dictionary formatter.
            formatterResolver.GetFormatterWithVerify<Dictionary<string, AchievementRecord>>().Serialize(ref writer, value.AchievementRecords, options);
        }

        public GetAchievementRecordsRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
if (reader.TryReadNil())
{
    throw new InvalidOperationException("typecode is null, struct not supported");
}

var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(int);
            var __AchievementRecords__ = default(Dictionary<string, AchievementRecord>);

            // If the array holds only the ErrorCode, AchievementRecords stays null rather than
            // becoming an empty dictionary. Elements beyond index 1 are skipped.
            for (int i = 0; i < length; i++)
            {
                switch (i)
    {
        case 0:
            __ErrorCode__ = reader.ReadInt32();
            break;
        case 1:
            __AchievementRecords__ = formatterResolver.GetFormatterWithVerify<Dictionary<string, AchievementRecord>>().Deserialize(ref reader, options);
            break;
        default:
            reader.Skip();
            break;
    }
            }

            var ____result = new GetAchievementRecordsRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            ____result.AchievementRecords = __AchievementRecords__;
            return ____result;
        }
    }
}
