/*
 * Converts a ConnectLineCellRspMsg to and from a three-element MessagePack array ordered
 * ErrorCode, StartCellId, EndCellId. Deserialize reads each element from the position Serialize
 * wrote it to, so this order is the wire contract between both ends.
 */
namespace AppCore.Formatters.Models.Msgs
{
    using System;
    using MessagePack;
    using MessagePack.Formatters;

    public sealed class ConnectLineCellRspMsgFormatter : IMessagePackFormatter<global::Models.Msgs.ConnectLineCellRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.ConnectLineCellRspMsg value, MessagePackSerializerOptions options)
        {
            _ = options.Resolver;
            writer.WriteArrayHeader(3);
            writer.Write(value.ErrorCode);
            writer.Write(value.StartCellId);
            writer.Write(value.EndCellId);
        }

        public global::Models.Msgs.ConnectLineCellRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil where the array should be raises InvalidOperationException rather than
            // yielding a null message.
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            _ = options.Resolver;
            int length = reader.ReadArrayHeader();
            int ____ErrorCode = default(int);
            long ____StartCellId = default(long);
            long ____EndCellId = default(long);
            // An array of only [0] leaves both cell ids at 0, and elements past index 2 are
            // skipped.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // ReadInt32 accepts any MessagePack integer encoding but throws
                        // OverflowException if the stored value does not fit in an int.
                        ____ErrorCode = reader.ReadInt32();
                        break;
                    case 1:
                        ____StartCellId = reader.ReadInt64();
                        break;
                    case 2:
                        ____EndCellId = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }

            }

            var ____result = new global::Models.Msgs.ConnectLineCellRspMsg();
            ____result.ErrorCode = ____ErrorCode;
            ____result.StartCellId = ____StartCellId;
            ____result.EndCellId = ____EndCellId;
            return ____result;
        }
    }
}
