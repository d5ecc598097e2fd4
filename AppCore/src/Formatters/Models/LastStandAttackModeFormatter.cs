/*
 * Writes LastStandAttackMode as its int value and reads it back with a cast, so stored data
 * follows member numbers rather than member names.
 */
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class LastStandAttackModeFormatter : IMessagePackFormatter<global::Models.LastStandAttackMode>
    {
        #region IMessagePackFormatter<LastStandAttackMode> Members

        public void Serialize(ref MessagePackWriter writer, global::Models.LastStandAttackMode value, MessagePackSerializerOptions options)
        {
            writer.Write((int)value);
        }

        public global::Models.LastStandAttackMode Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A number that no member defines is returned as that raw value.
            return (global::Models.LastStandAttackMode)reader.ReadInt32();
        }

        #endregion
    }
}
