/*
 * Writes ChatType as its numeric value and reads it back through a cast of the decoded int.
 */
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class ChatTypeFormatter : IMessagePackFormatter<global::Models.ChatType>
    {
        #region IMessagePackFormatter<ChatType> Members

        public void Serialize(ref MessagePackWriter writer, global::Models.ChatType value, MessagePackSerializerOptions options)
        {
            writer.Write((int)value);
        }

        public global::Models.ChatType Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // An int with no ChatType member is not rejected, because the cast keeps the number as
            // it is.
            return (global::Models.ChatType)reader.ReadInt32();
        }

        #endregion
    }
}
