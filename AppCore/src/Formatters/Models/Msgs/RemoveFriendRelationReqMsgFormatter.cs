/*
 * Converts RemoveFriendRelationReqMsg to and from a one-element MessagePack array whose index 0
 * holds FriendId. Serialize and Deserialize must agree on that single slot.
 */
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class RemoveFriendRelationReqMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<RemoveFriendRelationReqMsg>
    {
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, RemoveFriendRelationReqMsg value, global::MessagePack.MessagePackSerializerOptions options)
        {

            // The header count must equal the one write that follows, or the reader misaligns on
            // the data after it.
            writer.WriteArrayHeader(1);
            writer.Write(value.FriendId);
        }

        public RemoveFriendRelationReqMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                // A nil token is rejected with an exception rather than decoded.
                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
            }


            var length = reader.ReadArrayHeader();
            var __FriendId__ = default(int);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // ReadInt32 throws if the token is not an integer that fits in 32 bits.
                        __FriendId__ = reader.ReadInt32();
                        break;
                    default:
                        // Extra elements are skipped, and an empty array leaves FriendId at 0.
                        reader.Skip();
                        break;
                }
            }

            return new RemoveFriendRelationReqMsg
            {
                FriendId = __FriendId__,
            };
        }
    }
}
