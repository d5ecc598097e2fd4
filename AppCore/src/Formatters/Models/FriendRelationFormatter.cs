/*
 * Encodes FriendRelation as a MessagePack integer of its numeric value and decodes it by casting
 * ReadInt32's result.
 */
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class FriendRelationFormatter : IMessagePackFormatter<global::Models.FriendRelation>
    {
        #region IMessagePackFormatter<FriendRelation> Members

        public void Serialize(ref MessagePackWriter writer, global::Models.FriendRelation value, MessagePackSerializerOptions options)
        {
            // The writer chooses the shortest integer form, for example one byte for 3.
            writer.Write((int)value);
        }

        public global::Models.FriendRelation Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            return (global::Models.FriendRelation)reader.ReadInt32();
        }

        #endregion
    }
}
