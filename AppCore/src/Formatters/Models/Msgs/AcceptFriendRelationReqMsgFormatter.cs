/*
 * Converts AcceptFriendRelationReqMsg to and from a one-element MessagePack array whose only slot,
 * index 0, holds FriendId. Serialize and Deserialize must keep that slot order in step.
 */
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class AcceptFriendRelationReqMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<AcceptFriendRelationReqMsg>
    {
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, AcceptFriendRelationReqMsg value, global::MessagePack.MessagePackSerializerOptions options)
        {

            // The header count must match the number of values written after it, or a reader loses
            // its place in the data that follows.
            writer.WriteArrayHeader(1);
            writer.Write(value.FriendId);
        }

        public AcceptFriendRelationReqMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
        {
            // A nil token where the array should be raises an exception instead of producing a
            // message with default values.
            if (reader.TryReadNil())
            {
                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
            }


            var length = reader.ReadArrayHeader();
            var __FriendId__ = default(int);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __FriendId__ = reader.ReadInt32();
                        break;
                    // Elements past index 0 are skipped, so [7, true] still yields FriendId 7. An
                    // empty array leaves FriendId at 0.
                    default:
                        reader.Skip();
                        break;
                }
            }

            return new AcceptFriendRelationReqMsg
            {
                FriendId = __FriendId__,
            };
        }
    }
}
