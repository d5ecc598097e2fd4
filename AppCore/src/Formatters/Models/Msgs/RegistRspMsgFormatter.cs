/*
 * Carries a RegistRspMsg's ErrorCode as the single element of a MessagePack array in both
 * directions. Nil input throws rather than producing a message. A longer array has its extra
 * elements skipped, and an empty one gives ErrorCode 0.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class RegistRspMsgFormatter : IMessagePackFormatter<global::Models.Msgs.RegistRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.RegistRspMsg value, MessagePackSerializerOptions options)
        {
            global::MessagePack.IFormatterResolver resolver = options.Resolver;
            // The header says one element and exactly one Write follows. The two must stay equal
            // or a reader would misalign.
            writer.WriteArrayHeader(1);
            writer.Write(value.ErrorCode);
        }

        public global::Models.Msgs.RegistRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            global::MessagePack.IFormatterResolver resolver = options.Resolver;
            int length = reader.ReadArrayHeader();
            int errorCode = default;
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // ReadInt32 throws if the stored integer falls outside the int range.
                        errorCode = reader.ReadInt32();
                        continue;
                    default:
                        reader.Skip();
                        continue;
                }
            }

            var __result = new global::Models.Msgs.RegistRspMsg();
            __result.ErrorCode = errorCode;

            return __result;
        }
    }
}
