/*
 * Reads and writes RejectJoinFamilyRequestReqMsg as a one-element MessagePack array whose single
 * slot is the int MemberId. The layout is identical to the accept-request message, so the bytes
 * alone do not reveal which of the two was sent.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;
using Models.Msgs;
using System;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class RejectJoinFamilyRequestReqMsgFormatter : IMessagePackFormatter<RejectJoinFamilyRequestReqMsg>
    {

        public void Serialize(ref MessagePackWriter writer, RejectJoinFamilyRequestReqMsg value, MessagePackSerializerOptions options)
        {
            _ = options.Resolver;
            writer.WriteArrayHeader(1);
            // value is dereferenced without a null check.
            writer.Write(value.MemberId);
        }

        public RejectJoinFamilyRequestReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            _ = options.Resolver;
            var length = reader.ReadArrayHeader();
            var _MemberId = default(int);

            // An empty array leaves MemberId at 0, and elements after index 0 are skipped without
            // being read as fields.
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

            var ____result = new RejectJoinFamilyRequestReqMsg();
            ____result.MemberId = _MemberId;
            return ____result;
        }
    }
}
