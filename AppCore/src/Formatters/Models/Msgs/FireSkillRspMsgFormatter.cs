/*
 * Converts a two-element reply, an int error code and a 64-bit skill entity id, to and from a
 * MessagePack array keyed by position. Serialize always writes both in that order. Deserialize
 * reads whatever length the payload declares, leaves a missing entry at zero and skips anything
 * past index 1.
 */
using System;
using System.Buffers;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models.Msgs
{

    public sealed class FireSkillRspMsgFormatter : IMessagePackFormatter<global::Models.Msgs.FireSkillRspMsg>
    {

        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.FireSkillRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            writer.Write(value.SkillEntityId);
        }

        public global::Models.Msgs.FireSkillRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(int);
            var __SkillEntityId__ = default(long);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        // ReadInt64 accepts whichever integer form the writer chose, since
                        // MessagePack stores small values compactly; an id of 5 written through
                        // writer.Write comes back as 5.
                        __SkillEntityId__ = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.FireSkillRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            ____result.SkillEntityId = __SkillEntityId__;
            return ____result;
        }
    }

}
