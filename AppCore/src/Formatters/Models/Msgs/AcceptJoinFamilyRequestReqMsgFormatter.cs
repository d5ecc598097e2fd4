/*
 * Converts AcceptJoinFamilyRequestReqMsg to and from a one-element MessagePack array holding its
 * int MemberId at index 0. Serialize and Deserialize must agree on that position; the reader
 * tolerates longer arrays by skipping the extras and shorter ones by leaving MemberId at 0.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;
using Models.Msgs;
using System;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class AcceptJoinFamilyRequestReqMsgFormatter : IMessagePackFormatter<AcceptJoinFamilyRequestReqMsg>
    {

        public void Serialize(ref MessagePackWriter writer, AcceptJoinFamilyRequestReqMsg value, MessagePackSerializerOptions options)
        {
            _ = options.Resolver;
            // The header count must equal the number of values written next, here 1, or the array
            // framing is broken for whatever follows in the stream.
            writer.WriteArrayHeader(1);
            writer.Write(value.MemberId);
        }

        public AcceptJoinFamilyRequestReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            _ = options.Resolver;
            var length = reader.ReadArrayHeader();
            var _MemberId = default(int);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        _MemberId = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new AcceptJoinFamilyRequestReqMsg();
            ____result.MemberId = _MemberId;
            return ____result;
        }
    }
}
