/*
 * Converts a NotifyStateDurationChangedMsg to and from a one-element MessagePack array holding
 * RemainingTime as a 64-bit integer.
 */
namespace AppCore.Formatters.Models.Msgs
{
    using System;
    using MessagePack;
    using MessagePack.Formatters;

    public sealed class NotifyStateDurationChangedMsgFormatter : IMessagePackFormatter<global::Models.Msgs.NotifyStateDurationChangedMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.NotifyStateDurationChangedMsg value, MessagePackSerializerOptions options)
        {
            _ = options.Resolver;
            writer.WriteArrayHeader(1);
            // Write chooses the smallest integer encoding, and ReadInt64 accepts any of them.
            writer.Write(value.RemainingTime);
        }

        public global::Models.Msgs.NotifyStateDurationChangedMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Nil input raises InvalidOperationException rather than producing a null message.
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            _ = options.Resolver;
            int length = reader.ReadArrayHeader();
            long ____RemainingTime = 0;
            // An empty array leaves RemainingTime at 0, which looks the same as a sent 0, and
            // elements after the first are skipped.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        ____RemainingTime = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }

            }

            // The message is constructed only after the loop, so the reader has consumed the whole
            // array first.
            var ____result = new global::Models.Msgs.NotifyStateDurationChangedMsg();
            ____result.RemainingTime = ____RemainingTime;
            return ____result;
        }
    }
}
