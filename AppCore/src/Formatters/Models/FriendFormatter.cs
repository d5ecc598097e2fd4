/*
 * Converts Friend objects to and from a 10-element MessagePack array. UserId, FriendId and
 * Intimacy are written as plain integers. State, Remark, AddTime, the two relations, RelationState
 * and the nested PlayerInfo go through formatters taken from the resolver. Deserialize fills
 * locals by array position and builds the Friend after the loop, so the write order and the case
 * numbers must match. Null travels as nil both ways.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class FriendFormatter : IMessagePackFormatter<global::Models.Friend>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Friend value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var formatterResolver = options.Resolver;
            // Ten values follow. Adding a property needs a new count here and a new case in
            // Deserialize at the same position.
            writer.WriteArrayHeader(10);
            writer.Write(value.UserId);
            writer.Write(value.FriendId);
            // The FriendState enum is encoded by whatever formatter the resolver returns for it,
            // so its wire form depends on the options.
            formatterResolver.GetFormatterWithVerify<global::Models.FriendState>().Serialize(ref writer, value.State, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Remark, options);
            formatterResolver.GetFormatterWithVerify<System.DateTime>().Serialize(ref writer, value.AddTime, options);
            formatterResolver.GetFormatterWithVerify<global::Models.FriendRelation>().Serialize(ref writer, value.Relation, options);
            // Relation and PendingRelation share the FriendRelation formatter. Only their
            // positions, 5 and 6, tell them apart on the wire.
            formatterResolver.GetFormatterWithVerify<global::Models.FriendRelation>().Serialize(ref writer, value.PendingRelation, options);
            formatterResolver.GetFormatterWithVerify<global::Models.FriendRelationState>().Serialize(ref writer, value.RelationState, options);
            writer.Write(value.Intimacy);
            // Info is the last element, a nested PlayerInfo, or nil when the reference is null.
            formatterResolver.GetFormatterWithVerify<global::Models.PlayerInfo>().Serialize(ref writer, value.Info, options);
        }

        public global::Models.Friend Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            var formatterResolver = options.Resolver;
            // A short array leaves the remaining fields at their defaults. With length 5, for
            // example, the relations, Intimacy and Info stay default.
            var length = reader.ReadArrayHeader();
            var __UserId__ = default(int);
            var __FriendId__ = default(int);
            var __State__ = default(global::Models.FriendState);
            var __Remark__ = default(string);
            var __AddTime__ = default(System.DateTime);
            var __Relation__ = default(global::Models.FriendRelation);
            var __PendingRelation__ = default(global::Models.FriendRelation);
            var __RelationState__ = default(global::Models.FriendRelationState);
            var __Intimacy__ = default(int);
            var __Info__ = default(global::Models.PlayerInfo);

            for (int i = 0; i < length; i++)
            {
                var key = i;
                switch (key)
                {
                    case 0:
                        __UserId__ = reader.ReadInt32();
                        break;
                    case 1:
                        __FriendId__ = reader.ReadInt32();
                        break;
                    case 2:
                        __State__ = formatterResolver.GetFormatterWithVerify<global::Models.FriendState>().Deserialize(ref reader, options);
                        break;
                    case 3:
                        __Remark__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 4:
                        __AddTime__ = formatterResolver.GetFormatterWithVerify<System.DateTime>().Deserialize(ref reader, options);
                        break;
                    case 5:
                        __Relation__ = formatterResolver.GetFormatterWithVerify<global::Models.FriendRelation>().Deserialize(ref reader, options);
                        break;
                    // Position 6 must be read into PendingRelation, not Relation, because both
                    // have the same type and only the index separates them.
                    case 6:
                        __PendingRelation__ = formatterResolver.GetFormatterWithVerify<global::Models.FriendRelation>().Deserialize(ref reader, options);
                        break;
                    case 7:
                        __RelationState__ = formatterResolver.GetFormatterWithVerify<global::Models.FriendRelationState>().Deserialize(ref reader, options);
                        break;
                    case 8:
                        __Intimacy__ = reader.ReadInt32();
                        break;
                    case 9:
                        __Info__ = formatterResolver.GetFormatterWithVerify<global::Models.PlayerInfo>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            // Every property is set from its local, so absent positions overwrite constructor
            // values with defaults.
            var ____result = new global::Models.Friend();
            ____result.UserId = __UserId__;
            ____result.FriendId = __FriendId__;
            ____result.State = __State__;
            ____result.Remark = __Remark__;
            ____result.AddTime = __AddTime__;
            ____result.Relation = __Relation__;
            ____result.PendingRelation = __PendingRelation__;
            ____result.RelationState = __RelationState__;
            ____result.Intimacy = __Intimacy__;
            ____result.Info = __Info__;
            return ____result;
        }
    }
}
