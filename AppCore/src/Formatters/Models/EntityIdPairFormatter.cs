/*
 * Converts EntityIdPair to and from a two-element MessagePack array that holds StartCellId and
 * then EndCellId as 64-bit integers. The type is handled as a value: Serialize never writes nil,
 * and Deserialize throws InvalidOperationException when it meets nil.
 */
using System;

using Models;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{

    public sealed class EntityIdPairFormatter : IMessagePackFormatter<global::Models.EntityIdPair>
    {

        public void Serialize(ref MessagePackWriter writer, global::Models.EntityIdPair value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // The position in the array is the key, so index 0 is StartCellId and index 1 is
            // EndCellId, matching the cases in Deserialize.
            writer.WriteArrayHeader(2);
            writer.Write(value.StartCellId);
            writer.Write(value.EndCellId);
        }

        public global::Models.EntityIdPair Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __StartCellId__ = default(long);
            var __EndCellId__ = default(long);

            // The loop reads as many elements as the header announces. A one-element array leaves
            // EndCellId at 0, and any element past index 1 is skipped.
            for (int i = 0; i < length; i++)
            {
                var key = i;
                switch (key)
                {
                    case 0:
                        __StartCellId__ = reader.ReadInt64();
                        break;
                    case 1:
                        __EndCellId__ = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.EntityIdPair();
            ____result.StartCellId = __StartCellId__;
            ____result.EndCellId = __EndCellId__;
            return ____result;
        }

    }
}
