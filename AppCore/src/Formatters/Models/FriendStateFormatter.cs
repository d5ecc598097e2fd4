/*
 * Round-trips FriendState through MessagePack as a single integer, written from the member's
 * number and read back by cast.
 */
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class FriendStateFormatter : IMessagePackFormatter<global::Models.FriendState>
    {
        #region IMessagePackFormatter<FriendState> Members

        public void Serialize(ref MessagePackWriter writer, global::Models.FriendState value, MessagePackSerializerOptions options)
        {
            writer.Write((int)value);
        }

        public global::Models.FriendState Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Throws when the next token is not an integer in int range. Unmatched numbers still
            // pass.
            return (global::Models.FriendState)reader.ReadInt32();
        }

        #endregion
    }
}
