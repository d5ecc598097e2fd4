/*
 * Encodes a request carrying a skill entity id and a list of id pairs as a two-element MessagePack
 * array. The list is handled by the resolver's formatter for List<EntityIdPair>, which in turn
 * needs a formatter for EntityIdPair. Deserialize rebuilds the message from the array by position.
 */
using System;
using System.Buffers;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models.Msgs
{

    public sealed class FireSkillToCellsReqMsgFormatter : IMessagePackFormatter<global::Models.Msgs.FireSkillToCellsReqMsg>
    {

        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.FireSkillToCellsReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.SkillEntityId);
            // The list goes through the resolver rather than a direct write, so the options must
            // resolve both the list type and its element type, or this call throws.
            formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Models.EntityIdPair>>().Serialize(ref writer, value.CellsId, options);
        }

        public global::Models.Msgs.FireSkillToCellsReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __SkillEntityId__ = default(long);
            // CellsId stays null when the payload's array has only one element, and the list
            // formatter also returns null when the list was sent as nil. Code reading the message
            // must therefore handle a null list.
            var __CellsId__ = default(global::System.Collections.Generic.List<global::Models.EntityIdPair>);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __SkillEntityId__ = reader.ReadInt64();
                        break;
                    case 1:
                        __CellsId__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Models.EntityIdPair>>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.FireSkillToCellsReqMsg();
            ____result.SkillEntityId = __SkillEntityId__;
            ____result.CellsId = __CellsId__;
            return ____result;
        }
    }

}
