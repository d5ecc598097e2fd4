/*
 * Maps AcceptFriendRelationRspMsg to a four-element MessagePack array: ErrorCode at index 0,
 * FriendId at 1, Relation at 2 and RelationState at 3. The two integers are written directly. The
 * two Models types are handed to formatters looked up through options.Resolver, so that resolver
 * must supply formatters for them. Deserialize reads the slots back by position into locals and
 * builds the message only after the whole array has been consumed.
 */
using MessagePack;
using Models;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class AcceptFriendRelationRspMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<AcceptFriendRelationRspMsg>
    {
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, AcceptFriendRelationRspMsg value, global::MessagePack.MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // Four matches the four writes below. A new field needs a higher count here and a
            // matching case index in Deserialize.
            writer.WriteArrayHeader(4);
            writer.Write(value.ErrorCode);
            writer.Write(value.FriendId);
            // GetFormatterWithVerify throws when the resolver has no formatter for FriendRelation,
            // so nothing is silently dropped.
            formatterResolver.GetFormatterWithVerify<global::Models.FriendRelation>().Serialize(ref writer, value.Relation, options);
            formatterResolver.GetFormatterWithVerify<global::Models.FriendRelationState>().Serialize(ref writer, value.RelationState, options);
        }

        public AcceptFriendRelationRspMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            // The length read here bounds the loop, so the message is rebuilt from however many
            // elements the sender actually wrote.
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(int);
            var __FriendId__ = default(int);
            var __Relation__ = default(global::Models.FriendRelation);
            var __RelationState__ = default(global::Models.FriendRelationState);

            // A shorter array leaves the later locals at their defaults. For example, length 2
            // sets only ErrorCode and FriendId, and Relation stays at default(FriendRelation).
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        __FriendId__ = reader.ReadInt32();
                        break;
                    case 2:
                        __Relation__ = formatterResolver.GetFormatterWithVerify<global::Models.FriendRelation>().Deserialize(ref reader, options);
                        break;
                    case 3:
                        __RelationState__ = formatterResolver.GetFormatterWithVerify<global::Models.FriendRelationState>().Deserialize(ref reader, options);
                        break;
                    // Indexes 4 and up are consumed and discarded, so extra trailing fields do not
                    // break decoding.
                    default:
                        reader.Skip();
                        break;
                }
            }

            return new AcceptFriendRelationRspMsg
            {
                ErrorCode = __ErrorCode__,
                FriendId = __FriendId__,
                Relation = __Relation__,
                RelationState = __RelationState__,
            };
        }
    }
}
