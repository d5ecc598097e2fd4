/*
 * Converts a NotifyStateChangedMsg to and from a two-element MessagePack array, with StateId as a
 * 32-bit integer followed by RemainingTime as a 64-bit integer.
 */
namespace AppCore.Formatters.Models.Msgs
{
    using System;
    using MessagePack;
    using MessagePack.Formatters;

    public sealed class NotifyStateChangedMsgFormatter : IMessagePackFormatter<global::Models.Msgs.NotifyStateChangedMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.NotifyStateChangedMsg value, MessagePackSerializerOptions options)
        {
            _ = options.Resolver;
            // The count of 2 must match the two writes that follow.
            writer.WriteArrayHeader(2);
            writer.Write(value.StateId);
            writer.Write(value.RemainingTime);
        }

        public global::Models.Msgs.NotifyStateChangedMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                // A nil in place of the array throws.
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            _ = options.Resolver;
            int length = reader.ReadArrayHeader();
            // This int carries StateId, and ____result_m below is the actual message.
            int ____result = 0;
            long ____RemainingTime = default(long);
            // For example, [3, 1500] gives StateId 3 and RemainingTime 1500, and [3] leaves
            // RemainingTime at 0.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // ReadInt32 throws OverflowException if the stored StateId does not fit in
                        // an int.
                        ____result = reader.ReadInt32();
                        break;
                    case 1:
                        ____RemainingTime = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }

            }

            var ____result_m = new global::Models.Msgs.NotifyStateChangedMsg();
            ____result_m.StateId = ____result;
            ____result_m.RemainingTime = ____RemainingTime;
            return ____result_m;
        }
    }
}
