/*
 * Serializes MailState as the integer behind the member and restores it by casting the read int.
 */
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class MailStateFormatter : IMessagePackFormatter<global::Models.MailState>
    {
        #region IMessagePackFormatter<MailState> Members

        public void Serialize(ref MessagePackWriter writer, global::Models.MailState value, MessagePackSerializerOptions options)
        {
            writer.Write((int)value);
        }

        public global::Models.MailState Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Throws if the token is not an integer within int range. Unmatched numbers still
            // cast.
            return (global::Models.MailState)reader.ReadInt32();
        }

        #endregion
    }
}
