/*
 * Handles GetContestPresentReqMsg, which carries no fields: it is written as an empty MessagePack
 * array and read back by discarding every element of whatever array arrives.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;
using Models.Msgs;
using System;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class GetContestPresentReqMsgFormatter : IMessagePackFormatter<GetContestPresentReqMsg>
    {

        public void Serialize(ref MessagePackWriter writer, GetContestPresentReqMsg value, MessagePackSerializerOptions options)
        {
            _ = options.Resolver;
            writer.WriteArrayHeader(0);
        }

        public GetContestPresentReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            _ = options.Resolver;
            var length = reader.ReadArrayHeader();
            // Each element is skipped rather than rejected, so an array such as [1, 2] still
            // yields a fresh empty message.
            for (int i = 0; i < length; i++)
            {
                reader.Skip();
            }

            var ____result = new GetContestPresentReqMsg();

            return ____result;
        }
    }
}
