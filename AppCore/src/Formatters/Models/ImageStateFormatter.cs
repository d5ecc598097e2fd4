/*
 * Maps ImageState to its int value on write and casts the decoded int on read, keeping only the
 * number on the wire.
 */
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class ImageStateFormatter : IMessagePackFormatter<global::Models.ImageState>
    {
        #region IMessagePackFormatter<ImageState> Members

        public void Serialize(ref MessagePackWriter writer, global::Models.ImageState value, MessagePackSerializerOptions options)
        {
            // Values from 0 to 127 fit MessagePack's one-byte integer form.
            writer.Write((int)value);
        }

        public global::Models.ImageState Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            return (global::Models.ImageState)reader.ReadInt32();
        }

        #endregion
    }
}
