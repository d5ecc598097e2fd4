/*
 * Stores FriendRelationState as its int value and reads it back with a cast, tying the wire form
 * to member numbers rather than names.
 */
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class FriendRelationStateFormatter : IMessagePackFormatter<global::Models.FriendRelationState>
    {
        #region IMessagePackFormatter<FriendRelationState> Members

        public void Serialize(ref MessagePackWriter writer, global::Models.FriendRelationState value, MessagePackSerializerOptions options)
        {
            writer.Write((int)value);
        }

        public global::Models.FriendRelationState Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Any integer that fits in int is accepted, even one that no member of
            // FriendRelationState carries.
            return (global::Models.FriendRelationState)reader.ReadInt32();
        }

        #endregion
    }
}
