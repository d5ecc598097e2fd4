/*
 * Converts FightMatchRound objects to and from a 5-element MessagePack array. Position 0 holds the
 * list of teams, position 1 the map name, and positions 2 to 4 the three integer counts. The team
 * list is encoded through the resolver, which carries each team's groups and members down the same
 * way. Deserialize reads by position and builds the round only after the whole array is consumed.
 */
using System.Collections.Generic;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class FightMatchRoundFormatter : IMessagePackFormatter<global::Models.FightMatchRound>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.FightMatchRound value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var formatterResolver = options.Resolver;
            // Five values follow, and their order is the contract with the switch in Deserialize.
            writer.WriteArrayHeader(5);
            // The teams list is written first. A null list goes out as nil and comes back as null.
            formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.FightMatchTeam>>().Serialize(ref writer, value.Teams, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.MapName, options);
            // The three counts are stored as written. Nothing here checks that they agree with the
            // number of teams in the list.
            writer.Write(value.TeamCount);
            writer.Write(value.MemberCountPerTeam);
            writer.Write(value.MaxTotalMemberCount);
        }

        public global::Models.FightMatchRound Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            var formatterResolver = options.Resolver;
            // A short array leaves the later counts at 0. An array of length 2, for example, sets
            // only Teams and MapName.
            var length = reader.ReadArrayHeader();
            var __Teams__ = default(System.Collections.Generic.List<global::Models.FightMatchTeam>);
            var __MapName__ = default(string);
            var __TeamCount__ = default(int);
            var __MemberCountPerTeam__ = default(int);
            var __MaxTotalMemberCount__ = default(int);

            for (int i = 0; i < length; i++)
            {
                var key = i;
                switch (key)
                {
                    case 0:
                        __Teams__ = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<global::Models.FightMatchTeam>>().Deserialize(ref reader, options);
                        break;
                    case 1:
                        __MapName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        __TeamCount__ = reader.ReadInt32();
                        break;
                    case 3:
                        __MemberCountPerTeam__ = reader.ReadInt32();
                        break;
                    case 4:
                        __MaxTotalMemberCount__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            // The object is built only after the loop, so a failure while reading any element
            // leaves no partly filled round.
            var ____result = new global::Models.FightMatchRound();
            ____result.Teams = __Teams__;
            ____result.MapName = __MapName__;
            ____result.TeamCount = __TeamCount__;
            ____result.MemberCountPerTeam = __MemberCountPerTeam__;
            ____result.MaxTotalMemberCount = __MaxTotalMemberCount__;
            return ____result;
        }
    }
}
