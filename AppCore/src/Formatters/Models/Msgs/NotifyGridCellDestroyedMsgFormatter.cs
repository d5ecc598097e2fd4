/*
 * Converts a NotifyGridCellDestroyedMsg to and from a two-element MessagePack array holding
 * LineGridId then CellId, both 64-bit integers. Because the two fields share a type, swapping
 * their order on one side would still decode without error but mix up the ids.
 */
namespace AppCore.Formatters.Models.Msgs
{
    using System;
    using MessagePack;
    using MessagePack.Formatters;

    public sealed class NotifyGridCellDestroyedMsgFormatter : IMessagePackFormatter<global::Models.Msgs.NotifyGridCellDestroyedMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.NotifyGridCellDestroyedMsg value, MessagePackSerializerOptions options)
        {
            _ = options.Resolver;
            // The header count of 2 tells readers exactly how many values follow.
            writer.WriteArrayHeader(2);
            writer.Write(value.LineGridId);
            writer.Write(value.CellId);
        }

        public global::Models.Msgs.NotifyGridCellDestroyedMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil value is rejected with InvalidOperationException.
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            _ = options.Resolver;
            int length = reader.ReadArrayHeader();
            long ____LineGridId = default(long);
            long ____CellId = default(long);
            // For example, [12, 340] gives LineGridId 12 and CellId 340, [12] leaves CellId at 0,
            // and extra elements are skipped.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        ____LineGridId = reader.ReadInt64();
                        break;
                    case 1:
                        ____CellId = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }

            }

            var ____result = new global::Models.Msgs.NotifyGridCellDestroyedMsg();
            ____result.LineGridId = ____LineGridId;
            ____result.CellId = ____CellId;
            return ____result;
        }
    }
}
