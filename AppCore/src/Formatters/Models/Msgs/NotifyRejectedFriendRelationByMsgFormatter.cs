/*
 * Maps NotifyRejectedFriendRelationByMsg to a two-element MessagePack array: FriendId at index 0
 * and RelationState at index 1. RelationState goes through the formatter that options.Resolver
 * returns for FriendRelationState, so the resolver must supply one. Deserialize reads the slots
 * back by position.
 */
using MessagePack;
using Models;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class NotifyRejectedFriendRelationByMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<NotifyRejectedFriendRelationByMsg>
    {
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, NotifyRejectedFriendRelationByMsg value, global::MessagePack.MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // Two matches the two writes below. A new field needs this count raised and a matching
            // case index in Deserialize.
            writer.WriteArrayHeader(2);
            writer.Write(value.FriendId);
            // GetFormatterWithVerify throws if the resolver lacks a FriendRelationState formatter.
            formatterResolver.GetFormatterWithVerify<global::Models.FriendRelationState>().Serialize(ref writer, value.RelationState, options);
        }

        public NotifyRejectedFriendRelationByMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            // The sender's element count bounds the loop, so short and long arrays both decode.
            var length = reader.ReadArrayHeader();
            var __FriendId__ = default(int);
            var __RelationState__ = default(global::Models.FriendRelationState);

            // An array holding only FriendId leaves RelationState at its default value.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __FriendId__ = reader.ReadInt32();
                        break;
                    case 1:
                        __RelationState__ = formatterResolver.GetFormatterWithVerify<global::Models.FriendRelationState>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Elements past index 1 are consumed and dropped, so the reader stays
                        // aligned on the data that follows.
                        reader.Skip();
                        break;
                }
            }

            return new NotifyRejectedFriendRelationByMsg
            {
                FriendId = __FriendId__,
                RelationState = __RelationState__,
            };
        }
    }
}
