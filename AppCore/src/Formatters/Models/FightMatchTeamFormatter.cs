/*
 * Converts FightMatchTeam objects to and from a one-element MessagePack array holding the team's
 * list of groups. The list is encoded by the resolver's formatter for the list type, which in turn
 * handles each FightMatchGroup. A null team is written and read as nil.
 */
using System.Collections.Generic;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class FightMatchTeamFormatter : IMessagePackFormatter<global::Models.FightMatchTeam>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.FightMatchTeam value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var formatterResolver = options.Resolver;
            // The single array element is the groups list. Keeping it inside an array leaves room
            // for later positions.
            writer.WriteArrayHeader(1);
            formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.FightMatchGroup>>().Serialize(ref writer, value.Groups, options);
        }

        public global::Models.FightMatchTeam Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            var formatterResolver = options.Resolver;
            // An empty array leaves Groups null, and an array longer than one has its extra
            // elements skipped.
            var length = reader.ReadArrayHeader();
            var __Groups__ = default(System.Collections.Generic.List<global::Models.FightMatchGroup>);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __Groups__ = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.FightMatchGroup>>().Deserialize(ref reader, options);
                        break;
                    // Skip consumes each extra element whole, so the reader stays positioned
                    // correctly for the enclosing data.
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.FightMatchTeam();
            ____result.Groups = __Groups__;
            return ____result;
        }
    }
}
