/*
 * Encodes the DestroyedReason enum as its underlying integer and decodes it by casting the Int32
 * that is read. The wire form is the number, not the member name.
 */
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class DestroyedReasonFormatter : IMessagePackFormatter<global::Models.Msgs.NotifyLineCellsDestroyedMsg.DestroyedReason>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.NotifyLineCellsDestroyedMsg.DestroyedReason value, MessagePackSerializerOptions options)
        {
            writer.Write((int)value);
        }

        public global::Models.Msgs.NotifyLineCellsDestroyedMsg.DestroyedReason Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // An integer that matches no named member is still cast and returned unchanged.
            return (global::Models.Msgs.NotifyLineCellsDestroyedMsg.DestroyedReason)reader.ReadInt32();
        }
    }
}
