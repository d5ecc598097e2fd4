/*
 * Maps AcceptJoinFamilyRequestRspMsg to a two-element MessagePack array, ErrorCode at index 0 and
 * MemberId at index 1, and back again. Deserialize picks fields by array position, so the write
 * order in Serialize is the contract both sides depend on.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;
using Models.Msgs;
using System;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class AcceptJoinFamilyRequestRspMsgFormatter : IMessagePackFormatter<AcceptJoinFamilyRequestRspMsg>
    {

        public void Serialize(ref MessagePackWriter writer, AcceptJoinFamilyRequestRspMsg value, MessagePackSerializerOptions options)
        {
            _ = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            writer.Write(value.MemberId);
        }

        public AcceptJoinFamilyRequestRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            _ = options.Resolver;
            var length = reader.ReadArrayHeader();
            var _ErrorCode = default(int);
            var _MemberId = default(int);

            // Fields are matched by index: a one-element array such as [5] yields ErrorCode 5 and
            // MemberId 0, while a three-element array reads the first two and skips the third.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        _ErrorCode = reader.ReadInt32();
                        break;
                    case 1:
                        _MemberId = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            // The object is built only after every element has been consumed, so the reader ends
            // positioned after this array.
            var ____result = new AcceptJoinFamilyRequestRspMsg();
            ____result.ErrorCode = _ErrorCode;
            ____result.MemberId = _MemberId;
            return ____result;
        }
    }
}
