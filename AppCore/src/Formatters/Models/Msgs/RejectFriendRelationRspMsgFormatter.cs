/*
 * Maps RejectFriendRelationRspMsg to a three-element MessagePack array: ErrorCode at index 0,
 * FriendId at 1 and RelationState at 2. The integers are written directly. RelationState is
 * delegated to the formatter that options.Resolver supplies, so the resolver must provide one.
 * Deserialize reads the slots back by position.
 */
using MessagePack;
using Models;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class RejectFriendRelationRspMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<RejectFriendRelationRspMsg>
    {
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, RejectFriendRelationRspMsg value, global::MessagePack.MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // Three matches the three writes below. Adding a field means raising this count and
            // adding the same index in Deserialize.
            writer.WriteArrayHeader(3);
            writer.Write(value.ErrorCode);
            writer.Write(value.FriendId);
            // GetFormatterWithVerify throws when the resolver has no FriendRelationState
            // formatter.
            formatterResolver.GetFormatterWithVerify<global::Models.FriendRelationState>().Serialize(ref writer, value.RelationState, options);
        }

        public RejectFriendRelationRspMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            // The element count read here limits the loop, so the message is built from whatever
            // the sender wrote.
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(int);
            var __FriendId__ = default(int);
            var __RelationState__ = default(global::Models.FriendRelationState);

            // With length 2, ErrorCode and FriendId are read and RelationState keeps its default.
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
                        __RelationState__ = formatterResolver.GetFormatterWithVerify<global::Models.FriendRelationState>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Elements past index 2 are skipped, so extra trailing fields do not break
                        // decoding.
                        reader.Skip();
                        break;
                }
            }

            return new RejectFriendRelationRspMsg
            {
                ErrorCode = __ErrorCode__,
                FriendId = __FriendId__,
                RelationState = __RelationState__,
            };
        }
    }
}
