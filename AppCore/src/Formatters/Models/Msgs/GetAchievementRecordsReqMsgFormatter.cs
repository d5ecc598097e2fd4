/*
 * Converts a GetAchievementRecordsReqMsg to and from a one-element MessagePack array that carries
 * only the integer UserId.
 */
using Models.Msgs;
using MessagePack;
using MessagePack.Formatters;
using System;
using Models;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class GetAchievementRecordsReqMsgFormatter : IMessagePackFormatter<GetAchievementRecordsReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, GetAchievementRecordsReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.UserId);
        }

        public GetAchievementRecordsReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
// A nil in place of the array throws InvalidOperationException, so this method either returns a
// new message or fails.
if (reader.TryReadNil())
{
    throw new InvalidOperationException("typecode is null, struct not supported");
}

var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __UserId__ = default(int);

            // A zero-length array yields UserId 0. Extra trailing elements are skipped one at a
            // time, so the reader is left positioned after the whole array.
            for (int i = 0; i < length; i++)
            {
                switch (i)
    {
        case 0:
            __UserId__ = reader.ReadInt32();
            break;
        default:
            reader.Skip();
            break;
    }
            }

            var ____result = new GetAchievementRecordsReqMsg();
            ____result.UserId = __UserId__;
            return ____result;
        }
    }
}
