/*
 * Converts a SyncListTestMsg to a one-element MessagePack array and back. A null message is
 * written as nil and read back as null. Slot 0 holds Materials, handled by the formatter
 * options.Resolver supplies for the list type. Deserialize skips elements past that slot.
 */
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class SyncListTestMsgFormatter : IMessagePackFormatter<global::Models.SyncListTestMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.SyncListTestMsg value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            global::MessagePack.IFormatterResolver resolver = options.Resolver;
            // The header declares one element to match the single Serialize call that follows.
            writer.WriteArrayHeader(1);
            resolver.GetFormatterWithVerify<global::Common.SyncList<global::Models.AchievementRecord>>().Serialize(ref writer, value.Materials, options);
        }

        public global::Models.SyncListTestMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            global::MessagePack.IFormatterResolver resolver = options.Resolver;
            // If the array is empty, Materials is left at its default because the loop body never
            // runs.
            int length = reader.ReadArrayHeader();
            global::Common.SyncList<global::Models.AchievementRecord> materials = default;
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        materials = resolver.GetFormatterWithVerify<global::Common.SyncList<global::Models.AchievementRecord>>().Deserialize(ref reader, options);
                        continue;
                    default:
                        // Extra elements are consumed so that reading continues correctly after
                        // this message.
                        reader.Skip();
                        continue;
                }
            }

            var __result = new global::Models.SyncListTestMsg();
            __result.Materials = materials;

            return __result;
        }
    }
}
