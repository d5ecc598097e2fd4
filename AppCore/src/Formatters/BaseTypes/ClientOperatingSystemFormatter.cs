/*
 * Serializes the ClientOperatingSystem enum as its int value and restores it with a plain cast, so
 * the wire form tracks member numbers, not names.
 */
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.BaseTypes
{
    public sealed class ClientOperatingSystemFormatter : IMessagePackFormatter<global::BaseTypes.ClientOperatingSystem>
    {
        #region IMessagePackFormatter<ClientOperatingSystem> Members

        public void Serialize(ref MessagePackWriter writer, global::BaseTypes.ClientOperatingSystem value, MessagePackSerializerOptions options)
        {
            writer.Write((int)value);
        }

        public global::BaseTypes.ClientOperatingSystem Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Any int casts through, so an unknown number yields an unnamed value instead of an
            // error.
            return (global::BaseTypes.ClientOperatingSystem)reader.ReadInt32();
        }

        #endregion
    }
}
