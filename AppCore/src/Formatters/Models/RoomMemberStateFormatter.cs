/*
 * Writes RoomMemberState as its numeric value and restores it by casting the integer read back.
 */
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class RoomMemberStateFormatter : IMessagePackFormatter<global::Models.RoomMemberState>
    {
        #region IMessagePackFormatter<RoomMemberState> Members

        public void Serialize(ref MessagePackWriter writer, global::Models.RoomMemberState value, MessagePackSerializerOptions options)
        {
            writer.Write((int)value);
        }

        public global::Models.RoomMemberState Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // There is no check that the number matches a declared member.
            return (global::Models.RoomMemberState)reader.ReadInt32();
        }

        #endregion
    }
}
