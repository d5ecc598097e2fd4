/*
 * Converts a NotifyFireSkillToPlayerMsg to and from a three-element MessagePack array ordered
 * SkillEntityId, TargetUserId, Cells. The two ids are plain integers, while the Cells list goes
 * through the resolver's List<long> formatter. Both methods share this index order, which is the
 * wire contract.
 */
namespace AppCore.Formatters.Models.Msgs
{
    using System;
    using MessagePack;
    using MessagePack.Formatters;
    using System.Collections.Generic;

    public sealed class NotifyFireSkillToPlayerMsgFormatter : IMessagePackFormatter<global::Models.Msgs.NotifyFireSkillToPlayerMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.NotifyFireSkillToPlayerMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver resolver = options.Resolver;
            writer.WriteArrayHeader(3);
            writer.Write(value.SkillEntityId);
            // TargetUserId is written from an int and read back with ReadInt32, which throws
            // OverflowException if a peer sent a value beyond the int range.
            writer.Write(value.TargetUserId);
            resolver.GetFormatterWithVerify<List<long>>().Serialize(ref writer, value.Cells, options);
        }

        public global::Models.Msgs.NotifyFireSkillToPlayerMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            IFormatterResolver resolver = options.Resolver;
            int length = reader.ReadArrayHeader();
            long ____SkillEntityId = default(long);
            int ____TargetUserId = default(int);
            List<long> ____Cells = null;
            // For example, [4, 2] yields SkillEntityId 4, TargetUserId 2 and a null Cells, and a
            // fourth element would be skipped.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        ____SkillEntityId = reader.ReadInt64();
                        break;
                    case 1:
                        ____TargetUserId = reader.ReadInt32();
                        break;
                    case 2:
                        // The list formatter consumes the entire nested array, leaving the reader
                        // at the next element of the outer one.
                        ____Cells = resolver.GetFormatterWithVerify<List<long>>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }

            }

            var ____result = new global::Models.Msgs.NotifyFireSkillToPlayerMsg();
            ____result.SkillEntityId = ____SkillEntityId;
            ____result.TargetUserId = ____TargetUserId;
            ____result.Cells = ____Cells;
            return ____result;
        }
    }
}
