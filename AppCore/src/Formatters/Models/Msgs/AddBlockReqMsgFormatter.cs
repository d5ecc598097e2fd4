/*
 * Converts AddBlockReqMsg to and from a one-element MessagePack array holding BlockId at index 0.
 * Deserialize looks for that value at the same position that Serialize writes it.
 */
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class AddBlockReqMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<AddBlockReqMsg>
    {
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, AddBlockReqMsg value, global::MessagePack.MessagePackSerializerOptions options)
        {

            // The count of 1 must equal the number of values written next, or the reader misaligns
            // on the data that follows.
            writer.WriteArrayHeader(1);
            writer.Write(value.BlockId);
        }

        public AddBlockReqMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
        {
            // A nil where the array should be is treated as an error rather than an empty request.
            if (reader.TryReadNil())
            {
                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
            }


            var length = reader.ReadArrayHeader();
            var __BlockId__ = default(int);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __BlockId__ = reader.ReadInt32();
                        break;
                    // Extra elements are skipped, and an empty array leaves BlockId at 0.
                    default:
                        reader.Skip();
                        break;
                }
            }

            return new AddBlockReqMsg
            {
                BlockId = __BlockId__,
            };
        }
    }
}
