/*
 * Encodes a notice holding a skill entity id, a target cell id and a list of 64-bit cell ids as a
 * three-element MessagePack array. It decodes the array by position into a new message, and any
 * element the sender left out keeps its default.
 */
using System;
using System.Buffers;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models.Msgs
{

    public sealed class NotifyFireSkillToCellMsgFormatter : IMessagePackFormatter<global::Models.Msgs.NotifyFireSkillToCellMsg>
    {

        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.NotifyFireSkillToCellMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(3);
            writer.Write(value.SkillEntityId);
            writer.Write(value.CellId);
            // The list is written through the resolver's List<long> formatter, which writes a null
            // Cells as nil instead of rejecting it.
            formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<long>>().Serialize(ref writer, value.Cells, options);
        }

        public global::Models.Msgs.NotifyFireSkillToCellMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __SkillEntityId__ = default(long);
            var __CellId__ = default(long);
            // Cells comes back null when the array has fewer than three elements or when the list
            // was sent as nil. An empty list sent by the writer arrives as an empty list, not as
            // null, so receivers can still tell "no cells" from "absent".
            var __Cells__ = default(global::System.Collections.Generic.List<long>);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __SkillEntityId__ = reader.ReadInt64();
                        break;
                    case 1:
                        __CellId__ = reader.ReadInt64();
                        break;
                    case 2:
                        __Cells__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<long>>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.NotifyFireSkillToCellMsg();
            ____result.SkillEntityId = __SkillEntityId__;
            ____result.CellId = __CellId__;
            ____result.Cells = __Cells__;
            return ____result;
        }
    }

}
