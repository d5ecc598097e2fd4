/*
 * Reads and writes BatchJoinFamiliesRspMsg as a one-element MessagePack array carrying only its
 * int ErrorCode. Deserialize accepts arrays of any length, skipping elements past index 0.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;
using Models.Msgs;
using System;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class BatchJoinFamiliesRspMsgFormatter : IMessagePackFormatter<BatchJoinFamiliesRspMsg>
    {

        public void Serialize(ref MessagePackWriter writer, BatchJoinFamiliesRspMsg value, MessagePackSerializerOptions options)
        {
            _ = options.Resolver;
            writer.WriteArrayHeader(1);
            writer.Write(value.ErrorCode);
        }

        public BatchJoinFamiliesRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Nil where the array should be raises an exception instead of producing a null
            // message.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            _ = options.Resolver;
            var length = reader.ReadArrayHeader();
            var _ErrorCode = default(int);

            // An empty array leaves ErrorCode at its default of 0; an array like [3, 9] gives
            // ErrorCode 3 and skips the 9.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        _ErrorCode = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new BatchJoinFamiliesRspMsg();
            ____result.ErrorCode = _ErrorCode;
            return ____result;
        }
    }
}
