/*
 * Encodes a ShareType as its underlying int and casts it back, so any int read becomes a
 * ShareType, defined or not.
 */
using MessagePack;
using MessagePack.Formatters;
using Models.Interface;

namespace AppCore.Formatters.AppCore
{
    public sealed class ShareTypeFormatter : IMessagePackFormatter<ShareType>
    {
        public void Serialize(ref MessagePackWriter writer, ShareType value, MessagePackSerializerOptions options) {
            // The numeric value, not the name, is what gets stored.
            writer.Write((int) value);
        }

        public ShareType Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options) {
            return (ShareType) reader.ReadInt32();
        }
    }
}
