/*
 * Converts a FireSkillReqMsg to and from a one-element MessagePack array whose single entry is
 * SkillEntityId.
 */
namespace AppCore.Formatters.Models.Msgs
{
    using System;
    using MessagePack;
    using MessagePack.Formatters;

    public sealed class FireSkillReqMsgFormatter : IMessagePackFormatter<global::Models.Msgs.FireSkillReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.FireSkillReqMsg value, MessagePackSerializerOptions options)
        {
            _ = options.Resolver;
            writer.WriteArrayHeader(1);
            // Write picks the smallest integer encoding for the value, and ReadInt64 on the
            // reading side accepts any of them.
            writer.Write(value.SkillEntityId);
        }

        public global::Models.Msgs.FireSkillReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Nil input throws InvalidOperationException instead of producing a message.
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            _ = options.Resolver;
            int length = reader.ReadArrayHeader();
            long ____SkillEntityId = 0;
            // An empty array leaves SkillEntityId at 0 and any elements after the first are
            // skipped, so a decoded zero id can come from either a sent 0 or a missing element.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        ____SkillEntityId = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }

            }

            var ____result = new global::Models.Msgs.FireSkillReqMsg();
            ____result.SkillEntityId = ____SkillEntityId;
            return ____result;
        }
    }
}
