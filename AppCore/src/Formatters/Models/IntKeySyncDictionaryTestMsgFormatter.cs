/*
 * Converts an IntKeySyncDictionaryTestMsg to a one-element MessagePack array and back. A null
 * message is written as nil, and nil reads back as null. Otherwise slot 0 holds Materials, encoded
 * and decoded by the formatter that options.Resolver supplies for the dictionary type. Deserialize
 * skips any further slots.
 */
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class IntKeySyncDictionaryTestMsgFormatter : IMessagePackFormatter<global::Models.IntKeySyncDictionaryTestMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.IntKeySyncDictionaryTestMsg value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            global::MessagePack.IFormatterResolver resolver = options.Resolver;
            // The header count must equal the number of values written after it, because readers
            // use it to know how many elements follow.
            writer.WriteArrayHeader(1);
            resolver.GetFormatterWithVerify<global::Common.IntKeySyncDictionary<global::Models.AchievementRecord>>().Serialize(ref writer, value.Materials, options);
        }

        public global::Models.IntKeySyncDictionaryTestMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            global::MessagePack.IFormatterResolver resolver = options.Resolver;
            // If the array is empty the loop never runs, so Materials keeps its default value.
            int length = reader.ReadArrayHeader();
            global::Common.IntKeySyncDictionary<global::Models.AchievementRecord> materials = default;
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        materials = resolver.GetFormatterWithVerify<global::Common.IntKeySyncDictionary<global::Models.AchievementRecord>>().Deserialize(ref reader, options);
                        continue;
                    default:
                        // Extra elements from a longer array are consumed here, so the reader ends
                        // past the whole message.
                        reader.Skip();
                        continue;
                }
            }

            // The object is built only after the array is fully read, so a failing read throws
            // before any instance exists.
            var __result = new global::Models.IntKeySyncDictionaryTestMsg();
            __result.Materials = materials;

            return __result;
        }
    }
}
