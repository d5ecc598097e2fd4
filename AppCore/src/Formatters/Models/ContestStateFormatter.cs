/*
 * Serializes ContestState to its int value and back by cast, so the stored form follows member
 * numbers, not names.
 */
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class ContestStateFormatter : IMessagePackFormatter<global::Models.ContestState>
    {
        #region IMessagePackFormatter<ContestState> Members

        public void Serialize(ref MessagePackWriter writer, global::Models.ContestState value, MessagePackSerializerOptions options)
        {
            writer.Write((int)value);
        }

        public global::Models.ContestState Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Reading throws if the token is not an integer in int range. Otherwise any number
            // casts through.
            return (global::Models.ContestState)reader.ReadInt32();
        }

        #endregion
    }
}
