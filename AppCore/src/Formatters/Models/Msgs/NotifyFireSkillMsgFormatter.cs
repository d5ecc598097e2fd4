/*
 * Converts a NotifyFireSkillMsg to and from a two-element MessagePack array, with SkillEntityId at
 * index 0 and Cells, a list of 64-bit ids, at index 1. The list is encoded and decoded by the
 * resolver's formatter for List<long>, and Deserialize reads the indices in the same order
 * Serialize writes them.
 */
namespace AppCore.Formatters.Models.Msgs
{
    using System;
    using MessagePack;
    using MessagePack.Formatters;
    using System.Collections.Generic;

    public sealed class NotifyFireSkillMsgFormatter : IMessagePackFormatter<global::Models.Msgs.NotifyFireSkillMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.NotifyFireSkillMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver resolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.SkillEntityId);
            resolver.GetFormatterWithVerify<List<long>>().Serialize(ref writer, value.Cells, options);
        }

        public global::Models.Msgs.NotifyFireSkillMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Nil in place of the array raises InvalidOperationException.
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            IFormatterResolver resolver = options.Resolver;
            int length = reader.ReadArrayHeader();
            long ____SkillEntityId = default(long);
            // Cells stays null if the array has just one element, so a decoded message can carry a
            // null Cells.
            List<long> ____Cells = null;
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        ____SkillEntityId = reader.ReadInt64();
                        break;
                    case 1:
                        ____Cells = resolver.GetFormatterWithVerify<List<long>>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Extra trailing elements are skipped.
                        reader.Skip();
                        break;
                }

            }

            var ____result = new global::Models.Msgs.NotifyFireSkillMsg();
            ____result.SkillEntityId = ____SkillEntityId;
            ____result.Cells = ____Cells;
            return ____result;
        }
    }
}
