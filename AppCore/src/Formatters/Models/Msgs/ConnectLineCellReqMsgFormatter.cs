/*
 * Converts a ConnectLineCellReqMsg to and from a two-element MessagePack array, with StartCellId
 * first and EndCellId second. Both methods rely on that position order, so changing it on one side
 * makes peers read the ids swapped.
 */
namespace AppCore.Formatters.Models.Msgs
{
    using System;
    using MessagePack;
    using MessagePack.Formatters;

    public sealed class ConnectLineCellReqMsgFormatter : IMessagePackFormatter<global::Models.Msgs.ConnectLineCellReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.ConnectLineCellReqMsg value, MessagePackSerializerOptions options)
        {
            _ = options.Resolver;
            // The count must equal the number of values written after it, because readers use it
            // to know how many elements belong to this message.
            writer.WriteArrayHeader(2);
            writer.Write(value.StartCellId);
            writer.Write(value.EndCellId);
        }

        public global::Models.Msgs.ConnectLineCellReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            _ = options.Resolver;
            int length = reader.ReadArrayHeader();
            long ____StartCellId = default(long);
            long ____EndCellId = default(long);
            // Fields are matched by index, so [7] leaves EndCellId at 0, and in [7, 9, 11] the 11
            // is skipped, which lets longer arrays still decode.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        ____StartCellId = reader.ReadInt64();
                        break;
                    case 1:
                        ____EndCellId = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }

            }

            var ____result = new global::Models.Msgs.ConnectLineCellReqMsg();
            ____result.StartCellId = ____StartCellId;
            ____result.EndCellId = ____EndCellId;
            return ____result;
        }
    }
}
