/*
 * Converts GetContestPresentRspMsg to and from a two-element MessagePack array with the int
 * ErrorCode at index 0 and the int Amount at index 1. Both are plain integers written directly, so
 * no resolver lookup is involved.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;
using Models.Msgs;
using System;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class GetContestPresentRspMsgFormatter : IMessagePackFormatter<GetContestPresentRspMsg>
    {

        public void Serialize(ref MessagePackWriter writer, GetContestPresentRspMsg value, MessagePackSerializerOptions options)
        {
            _ = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            // Amount must stay second; Deserialize assigns index 1 to Amount, so swapping these
            // writes would swap the two values on read.
            writer.Write(value.Amount);
        }

        public GetContestPresentRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            _ = options.Resolver;
            var length = reader.ReadArrayHeader();
            var _ErrorCode = default(int);
            var _Amount = default(int);

            // For input [0, 50] the loop sets ErrorCode 0 and Amount 50; for [7] Amount keeps its
            // default 0.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        _ErrorCode = reader.ReadInt32();
                        break;
                    case 1:
                        _Amount = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new GetContestPresentRspMsg();
            ____result.ErrorCode = _ErrorCode;
            ____result.Amount = _Amount;
            return ____result;
        }
    }
}
