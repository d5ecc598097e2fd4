/*
 * Converts a WorldNotificationType to its int value on write and casts ReadInt32 back to the enum
 * on read. No range check is applied, so any int on the wire is accepted.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;

namespace AppCore.Formatters.Models
{
    public sealed class WorldNotificationTypeFormatter : IMessagePackFormatter<WorldNotificationType>
    {
        public void Serialize(ref MessagePackWriter writer, WorldNotificationType value, MessagePackSerializerOptions options)
        {
            writer.Write((int)value);
        }

        public WorldNotificationType Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            return (WorldNotificationType)reader.ReadInt32();
        }
    }
}
