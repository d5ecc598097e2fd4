/*
 * Converts LinePointPair to and from a two-element MessagePack array whose elements are StartPoint
 * and EndPoint. Each is written as a nested value by the resolver's formatter for LinePoint. The
 * pair itself never writes nil, and reading nil where the pair should be throws
 * InvalidOperationException.
 */
using System;

using Models;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{

    public sealed class LinePointPairFormatter : IMessagePackFormatter<global::Models.LinePointPair>
    {

        public void Serialize(ref MessagePackWriter writer, global::Models.LinePointPair value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            // GetFormatterWithVerify throws if options.Resolver has no formatter for LinePoint.
            formatterResolver.GetFormatterWithVerify<global::Models.LinePoint>().Serialize(ref writer, value.StartPoint, options);
            formatterResolver.GetFormatterWithVerify<global::Models.LinePoint>().Serialize(ref writer, value.EndPoint, options);
        }

        public global::Models.LinePointPair Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            // If the data holds only StartPoint, EndPoint stays default(LinePoint), and any
            // elements after index 1 are skipped.
            var length = reader.ReadArrayHeader();
            var __StartPoint__ = default(global::Models.LinePoint);
            var __EndPoint__ = default(global::Models.LinePoint);

            for (int i = 0; i < length; i++)
            {
                var key = i;
                switch (key)
                {
                    case 0:
                        // The nested LinePoint formatter must consume its whole array so that the
                        // next element begins at EndPoint.
                        __StartPoint__ = formatterResolver.GetFormatterWithVerify<global::Models.LinePoint>().Deserialize(ref reader, options);
                        break;
                    case 1:
                        __EndPoint__ = formatterResolver.GetFormatterWithVerify<global::Models.LinePoint>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.LinePointPair();
            ____result.StartPoint = __StartPoint__;
            ____result.EndPoint = __EndPoint__;
            return ____result;
        }

    }
}
