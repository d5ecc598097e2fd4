/*
 * Writes a ComplainReason as its int value and reads it back with ReadInt32 and a cast. Any int in
 * the stream comes back as a ComplainReason, whether the enum names it or not.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;

namespace AppCore.Formatters.Models
{
    public sealed class ComplainReasonFormatter : IMessagePackFormatter<ComplainReason>
    {
        public void Serialize(ref MessagePackWriter writer, ComplainReason value, MessagePackSerializerOptions options)
        {
            writer.Write((int)value);
        }

        public ComplainReason Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            return (ComplainReason)reader.ReadInt32();
        }
    }
}
