/*
 * Converts FightMatchGroup objects to and from a one-element MessagePack array holding the group's
 * member list. The list and each FightMatchMember in it are handled by the formatter the resolver
 * supplies for the list type. Null groups are written and read as nil.
 */
using System.Collections.Generic;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class FightMatchGroupFormatter : IMessagePackFormatter<global::Models.FightMatchGroup>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.FightMatchGroup value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var formatterResolver = options.Resolver;
            // The group is wrapped in a one-element array rather than written as a bare list, so
            // further properties can take later positions.
            writer.WriteArrayHeader(1);
            formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.FightMatchMember>>().Serialize(ref writer, value.Members, options);
        }

        public global::Models.FightMatchGroup Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            var formatterResolver = options.Resolver;
            // An empty array leaves Members null, and any elements after position 0 are skipped.
            var length = reader.ReadArrayHeader();
            var __Members__ = default(System.Collections.Generic.List<global::Models.FightMatchMember>);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __Members__ = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.FightMatchMember>>().Deserialize(ref reader, options);
                        break;
                    // Extra positions are consumed whole, keeping the reader aligned for whatever
                    // follows this object.
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.FightMatchGroup();
            ____result.Members = __Members__;
            return ____result;
        }
    }
}
