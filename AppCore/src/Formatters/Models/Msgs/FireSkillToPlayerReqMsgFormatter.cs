/*
 * Converts a FireSkillToPlayerReqMsg to and from a two-element MessagePack array, with
 * SkillEntityId as a 64-bit integer at index 0 and TargetUserId as a 32-bit integer at index 1.
 * Both methods share this index order, and peers depend on it.
 */
namespace AppCore.Formatters.Models.Msgs
{
    using System;
    using MessagePack;
    using MessagePack.Formatters;

    public sealed class FireSkillToPlayerReqMsgFormatter : IMessagePackFormatter<global::Models.Msgs.FireSkillToPlayerReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.FireSkillToPlayerReqMsg value, MessagePackSerializerOptions options)
        {
            _ = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.SkillEntityId);
            writer.Write(value.TargetUserId);
        }

        public global::Models.Msgs.FireSkillToPlayerReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Nil input throws rather than returning a null message.
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            _ = options.Resolver;
            int length = reader.ReadArrayHeader();
            long ____SkillEntityId = default(long);
            int ____TargetUserId = default(int);
            // With [5] only, TargetUserId stays 0, and with [5, 3, 8] the 8 is skipped.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        ____SkillEntityId = reader.ReadInt64();
                        break;
                    case 1:
                        // TargetUserId is read as an int, so a value outside the int range throws
                        // OverflowException instead of being truncated.
                        ____TargetUserId = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }

            }

            var ____result = new global::Models.Msgs.FireSkillToPlayerReqMsg();
            ____result.SkillEntityId = ____SkillEntityId;
            ____result.TargetUserId = ____TargetUserId;
            return ____result;
        }
    }
}
