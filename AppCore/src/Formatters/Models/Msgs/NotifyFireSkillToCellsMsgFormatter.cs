/*
 * Encodes a notice holding a skill entity id and a list of 64-bit cell ids as a two-element
 * MessagePack array, and decodes it by position into a new message object.
 */
using System;
using System.Buffers;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models.Msgs
{

    public sealed class NotifyFireSkillToCellsMsgFormatter : IMessagePackFormatter<global::Models.Msgs.NotifyFireSkillToCellsMsg>
    {

        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.NotifyFireSkillToCellsMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // This notice has no target cell id, so index 1 holds the list here. That means the
            // single-cell and multi-cell notice layouts cannot be read with each other's
            // formatter.
            writer.WriteArrayHeader(2);
            writer.Write(value.SkillEntityId);
            formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<long>>().Serialize(ref writer, value.Cells, options);
        }

        public global::Models.Msgs.NotifyFireSkillToCellsMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __SkillEntityId__ = default(long);
            var __Cells__ = default(global::System.Collections.Generic.List<long>);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __SkillEntityId__ = reader.ReadInt64();
                        break;
                    case 1:
                        // Cells is null if the array stops after the id or if the list was sent as
                        // nil. The list formatter is looked up from the options on each call, so
                        // the resolver passed in decides how the elements are decoded.
                        __Cells__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<long>>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.NotifyFireSkillToCellsMsg();
            ____result.SkillEntityId = __SkillEntityId__;
            ____result.Cells = __Cells__;
            return ____result;
        }
    }

}
