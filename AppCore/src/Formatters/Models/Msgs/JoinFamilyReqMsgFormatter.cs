/*
 * Packs JoinFamilyReqMsg into a one-element MessagePack array holding its FamilyId and unpacks it
 * again, ignoring any elements beyond the first.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;
using Models.Msgs;
using System;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class JoinFamilyReqMsgFormatter : IMessagePackFormatter<JoinFamilyReqMsg>
    {

        public void Serialize(ref MessagePackWriter writer, JoinFamilyReqMsg value, MessagePackSerializerOptions options)
        {
            _ = options.Resolver;
            writer.WriteArrayHeader(1);
            // FamilyId is written with the long overload and Deserialize reads it with ReadInt64
            // to match, so a 64-bit identifier round-trips intact.
            writer.Write(value.FamilyId);
        }

        public JoinFamilyReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil value here throws instead of returning null, so a missing message is treated
            // as an error.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            _ = options.Resolver;
            var length = reader.ReadArrayHeader();
            // Defaults to 0 when the array is empty.
            var _FamilyId = default(long);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        _FamilyId = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new JoinFamilyReqMsg();
            ____result.FamilyId = _FamilyId;
            return ____result;
        }
    }
}
