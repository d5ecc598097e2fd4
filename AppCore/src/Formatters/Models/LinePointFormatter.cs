/*
 * Converts LinePoint to and from a two-element MessagePack array of Row and Col as 32-bit
 * integers. It is treated as a value: Serialize writes no nil, and Deserialize throws
 * InvalidOperationException on nil.
 */
using System;

using Models;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class LinePointFormatter : IMessagePackFormatter<global::Models.LinePoint>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.LinePoint value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.Row);
            writer.Write(value.Col);
        }

        public global::Models.LinePoint Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __Row__ = default(int);
            var __Col__ = default(int);

            // A one-element array leaves Col at 0, and any extra elements are skipped.
            for (int i = 0; i < length; i++)
            {
                var key = i;
                switch (key)
                {
                    case 0:
                        __Row__ = reader.ReadInt32();
                        break;
                    case 1:
                        __Col__ = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            // The result is built with the two-argument constructor, and the same values are then
            // assigned to Row and Col. The final members therefore equal what was read, whatever
            // the constructor does with its arguments.
            var ____result = new global::Models.LinePoint(__Row__, __Col__);

            ____result.Row = __Row__;
            ____result.Col = __Col__;
            return ____result;
        }
    }

}
