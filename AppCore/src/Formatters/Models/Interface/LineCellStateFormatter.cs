/*
 * Writes a LineCellState as a bare MessagePack integer (its int value) and reads it back by
 * casting the read int to the enum.
 */
using MessagePack;
using MessagePack.Formatters;
using Models.Interface;
using Models;
using Network;

namespace AppCore.Formatters.Models.Interface
{
    public sealed class LineCellStateFormatter : IMessagePackFormatter<global::Models.Interface.LineCellState>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Interface.LineCellState value, MessagePackSerializerOptions options)
        {
            writer.Write((int)value);
        }
        public global::Models.Interface.LineCellState Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Any int is accepted, whether or not it is a defined member.
            return (global::Models.Interface.LineCellState)reader.ReadInt32();
        }
    }
}
