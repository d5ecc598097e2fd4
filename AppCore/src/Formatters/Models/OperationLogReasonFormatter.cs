/*
 * Turns an OperationLogReason into its int value on write and casts the ReadInt32 result back on
 * read. Any int value passes through, including ones the enum does not name.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;

namespace AppCore.Formatters.Models
{
    public sealed class OperationLogReasonFormatter : IMessagePackFormatter<OperationLogReason>
    {
        public void Serialize(ref MessagePackWriter writer, OperationLogReason value, MessagePackSerializerOptions options)
        {
            writer.Write((int)value);
        }

        public OperationLogReason Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            return (OperationLogReason)reader.ReadInt32();
        }
    }
}
