/*
 * Writes a LineCellPositionExchangeInfo as a two-element MessagePack array, Point1 then Point2,
 * each through the resolver's LinePoint formatter. Deserialize reads it back by position.
 * Serialize has no null branch, and Deserialize throws on nil input instead of returning null.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class LineCellPositionExchangeInfoFormatter : IMessagePackFormatter<global::Models.Msgs.LineCellPositionExchangeInfo>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.LineCellPositionExchangeInfo value, MessagePackSerializerOptions options)
        {
            global::MessagePack.IFormatterResolver resolver = options.Resolver;
            // The count 2 must match the two writes below and the two cases in Deserialize.
            writer.WriteArrayHeader(2);
            resolver.GetFormatterWithVerify<global::Models.LinePoint>().Serialize(ref writer, value.Point1, options);
            resolver.GetFormatterWithVerify<global::Models.LinePoint>().Serialize(ref writer, value.Point2, options);
        }

        public global::Models.Msgs.LineCellPositionExchangeInfo Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil token cannot become this value, so decoding fails here rather than producing a
            // default result.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            global::MessagePack.IFormatterResolver resolver = options.Resolver;
            int length = reader.ReadArrayHeader();
            global::Models.LinePoint point1 = default;
            global::Models.LinePoint point2 = default;
            // Fields are matched by array index, not by name: 0 is Point1 and 1 is Point2. A
            // one-element array leaves Point2 at its default, and indexes 2 and up are skipped.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        point1 = resolver.GetFormatterWithVerify<global::Models.LinePoint>().Deserialize(ref reader, options);
                        continue;
                    case 1:
                        point2 = resolver.GetFormatterWithVerify<global::Models.LinePoint>().Deserialize(ref reader, options);
                        continue;
                    default:
                        reader.Skip();
                        continue;
                }
            }

            var __result = new global::Models.Msgs.LineCellPositionExchangeInfo();
            __result.Point1 = point1;
            __result.Point2 = point2;

            return __result;
        }
    }
}
