/*
 * Converts NotifyFriendIntimacyChangedMsg to and from a two-element MessagePack array of plain
 * integers: FriendId at index 0 and Intimacy at index 1. No resolver lookup is needed because both
 * values are int. Deserialize reads them back by position.
 */
using Models;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class NotifyFriendIntimacyChangedMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<NotifyFriendIntimacyChangedMsg>
    {
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, NotifyFriendIntimacyChangedMsg value, global::MessagePack.MessagePackSerializerOptions options)
        {

            // Two matches the two writes below. Swapping the write order would swap the values on
            // the receiving side.
            writer.WriteArrayHeader(2);
            writer.Write(value.FriendId);
            writer.Write(value.Intimacy);
        }

        public NotifyFriendIntimacyChangedMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                // A nil where the array should be raises an exception.
                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
            }


            var length = reader.ReadArrayHeader();
            var __FriendId__ = default(int);
            var __Intimacy__ = default(int);

            // For example, [12, 30] gives FriendId 12 and Intimacy 30, while [12] leaves Intimacy
            // at 0.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __FriendId__ = reader.ReadInt32();
                        break;
                    case 1:
                        __Intimacy__ = reader.ReadInt32();
                        break;
                    default:
                        // Elements beyond index 1 are skipped.
                        reader.Skip();
                        break;
                }
            }

            return new NotifyFriendIntimacyChangedMsg
            {
                FriendId = __FriendId__,
                Intimacy = __Intimacy__,
            };
        }
    }
}
