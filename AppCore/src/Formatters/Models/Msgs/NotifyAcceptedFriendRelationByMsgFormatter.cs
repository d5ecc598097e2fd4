/*
 * Maps NotifyAcceptedFriendRelationByMsg to a three-element MessagePack array: FriendId at index
 * 0, Relation at 1 and RelationState at 2. FriendId is written as a plain integer. Both Models
 * values are delegated to formatters found through options.Resolver, which must provide them.
 * Deserialize collects the slots by position into locals and creates the message once the array
 * has been fully read.
 */
using MessagePack;
using Models;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class NotifyAcceptedFriendRelationByMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<NotifyAcceptedFriendRelationByMsg>
    {
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, NotifyAcceptedFriendRelationByMsg value, global::MessagePack.MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // Three matches the three writes below. Any new field needs this count raised and a
            // matching case index in Deserialize.
            writer.WriteArrayHeader(3);
            writer.Write(value.FriendId);
            // GetFormatterWithVerify throws when the resolver has no formatter for the requested
            // type, instead of writing nothing.
            formatterResolver.GetFormatterWithVerify<global::Models.FriendRelation>().Serialize(ref writer, value.Relation, options);
            formatterResolver.GetFormatterWithVerify<global::Models.FriendRelationState>().Serialize(ref writer, value.RelationState, options);
        }

        public NotifyAcceptedFriendRelationByMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            // The sender's element count drives the loop, so arrays shorter or longer than three
            // are both handled.
            var length = reader.ReadArrayHeader();
            var __FriendId__ = default(int);
            var __Relation__ = default(global::Models.FriendRelation);
            var __RelationState__ = default(global::Models.FriendRelationState);

            // With length 1 only FriendId is set, and Relation and RelationState stay at their
            // type defaults.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __FriendId__ = reader.ReadInt32();
                        break;
                    case 1:
                        __Relation__ = formatterResolver.GetFormatterWithVerify<global::Models.FriendRelation>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        __RelationState__ = formatterResolver.GetFormatterWithVerify<global::Models.FriendRelationState>().Deserialize(ref reader, options);
                        break;
                    // Elements past index 2 are consumed and ignored, so the reader stays aligned
                    // on the data that follows.
                    default:
                        reader.Skip();
                        break;
                }
            }

            return new NotifyAcceptedFriendRelationByMsg
            {
                FriendId = __FriendId__,
                Relation = __Relation__,
                RelationState = __RelationState__,
            };
        }
    }
}
