/*
 * Converts a StrKeySyncDictionaryTestMsg to a one-element MessagePack array and back. A null
 * message becomes nil, and nil becomes null. Slot 0 carries Materials, encoded and decoded by
 * whatever formatter options.Resolver returns for the string-keyed dictionary type. Deserialize
 * skips any other slots.
 */
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class StrKeySyncDictionaryTestMsgFormatter : IMessagePackFormatter<global::Models.StrKeySyncDictionaryTestMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.StrKeySyncDictionaryTestMsg value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            global::MessagePack.IFormatterResolver resolver = options.Resolver;
            // The count 1 must equal the single value written next, or a reader would misread what
            // follows.
            writer.WriteArrayHeader(1);
            resolver.GetFormatterWithVerify<global::Common.StrKeySyncDictionary<global::Models.AchievementRecord>>().Serialize(ref writer, value.Materials, options);
        }

        public global::Models.StrKeySyncDictionaryTestMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            global::MessagePack.IFormatterResolver resolver = options.Resolver;
            // With an empty array the loop does not run and Materials stays at its default.
            int length = reader.ReadArrayHeader();
            global::Common.StrKeySyncDictionary<global::Models.AchievementRecord> materials = default;
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        materials = resolver.GetFormatterWithVerify<global::Common.StrKeySyncDictionary<global::Models.AchievementRecord>>().Deserialize(ref reader, options);
                        continue;
                    default:
                        // Unknown later elements are skipped whole, so the reader ends past this
                        // message.
                        reader.Skip();
                        continue;
                }
            }

            // The message is constructed only after the array is consumed, so a failing read
            // throws before any instance exists.
            var __result = new global::Models.StrKeySyncDictionaryTestMsg();
            __result.Materials = materials;

            return __result;
        }
    }
}
