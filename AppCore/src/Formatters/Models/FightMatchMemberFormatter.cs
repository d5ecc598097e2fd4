/*
 * Converts FightMatchMember objects to and from a 4-element MessagePack array. Position 0 holds
 * UserId, position 1 is written as nil, and positions 2 and 3 hold Info and StartTime through
 * resolver formatters. Deserialize has no case for position 1, so whatever sits there is skipped.
 * A null member is encoded as nil.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class FightMatchMemberFormatter : IMessagePackFormatter<global::Models.FightMatchMember>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.FightMatchMember value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(4);
            writer.Write(value.UserId);
            // Position 1 carries no property. Writing nil here keeps Info and StartTime at
            // positions 2 and 3, where Deserialize expects them.
            writer.WriteNil();
            formatterResolver.GetFormatterWithVerify<global::Models.PlayerInfo>().Serialize(ref writer, value.Info, options);
            // StartTime is encoded by the resolver's DateTime formatter, so its wire form depends
            // on the options passed in.
            formatterResolver.GetFormatterWithVerify<System.DateTime>().Serialize(ref writer, value.StartTime, options);
        }

        public global::Models.FightMatchMember Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            var formatterResolver = options.Resolver;
            // A 2-element array leaves Info null and StartTime at default(DateTime).
            var length = reader.ReadArrayHeader();
            var __UserId__ = default(int);
            var __Info__ = default(global::Models.PlayerInfo);
            var __StartTime__ = default(System.DateTime);

            for (int i = 0; i < length; i++)
            {
                var key = i;
                switch (key)
                {
                    case 0:
                        __UserId__ = reader.ReadInt32();
                        break;
                    case 2:
                        __Info__ = formatterResolver.GetFormatterWithVerify<global::Models.PlayerInfo>().Deserialize(ref reader, options);
                        break;
                    case 3:
                        __StartTime__ = formatterResolver.GetFormatterWithVerify<System.DateTime>().Deserialize(ref reader, options);
                        break;
                    // This also catches position 1, so the nil written by Serialize, or any other
                    // value there, is consumed and dropped.
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.FightMatchMember();
            ____result.UserId = __UserId__;
            ____result.Info = __Info__;
            ____result.StartTime = __StartTime__;
            return ____result;
        }
    }
}
