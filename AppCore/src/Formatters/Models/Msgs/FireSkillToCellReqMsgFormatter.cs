/*
 * Encodes a request naming a skill entity and one target cell as a two-element MessagePack array
 * of 64-bit integers, and decodes it by position back into a new message object.
 */
using System;
using System.Buffers;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models.Msgs
{

    public sealed class FireSkillToCellReqMsgFormatter : IMessagePackFormatter<global::Models.Msgs.FireSkillToCellReqMsg>
    {

        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.FireSkillToCellReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.SkillEntityId);
            writer.Write(value.CellId);
        }

        public global::Models.Msgs.FireSkillToCellReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // Both ids default to 0, and the decoded message keeps that value if the sender's
            // array is shorter. An array of length 1 yields a CellId of 0, which cannot be told
            // apart from a real id of 0.
            var __SkillEntityId__ = default(long);
            var __CellId__ = default(long);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __SkillEntityId__ = reader.ReadInt64();
                        break;
                    case 1:
                        // Index 1 must stay CellId to match the second write in Serialize.
                        __CellId__ = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.FireSkillToCellReqMsg();
            ____result.SkillEntityId = __SkillEntityId__;
            ____result.CellId = __CellId__;
            return ____result;
        }
    }

}
