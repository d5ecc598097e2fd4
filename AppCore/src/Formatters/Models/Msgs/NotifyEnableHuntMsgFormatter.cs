/*
 * Converts a NotifyEnableHuntMsg, which carries no fields here, to and from an empty MessagePack
 * array.
 */
using System;
using MessagePack;
using Models;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class NotifyEnableHuntMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Models.Msgs.NotifyEnableHuntMsg>
    {

        public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Models.Msgs.NotifyEnableHuntMsg value, global::MessagePack.MessagePackSerializerOptions options)
        {
            global::MessagePack.IFormatterResolver formatterResolver = options.Resolver;
            // Writing an empty array rather than nil keeps the message readable by Deserialize,
            // which throws on nil.
            writer.WriteArrayHeader(0);
        }

        public global::Models.Msgs.NotifyEnableHuntMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();

            // Elements from a writer that sends more are skipped one by one, so the reader ends
            // after the whole array.
            for (int i = 0; i < length; i++)
            {
                reader.Skip();
            }

            var __result = new global::Models.Msgs.NotifyEnableHuntMsg();
            return __result;
        }
    }
}
