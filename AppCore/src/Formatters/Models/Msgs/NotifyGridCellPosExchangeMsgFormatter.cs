/*
 * Converts a NotifyGridCellPosExchangeMsg to and from a two-element MessagePack array, with
 * LineGridId at index 0 and a single LineCellPositionExchangeInfo at index 1. The nested value is
 * written and read by the formatter the options' resolver provides, and both methods rely on the
 * same index order.
 */
namespace AppCore.Formatters.Models.Msgs
{
    using System;
    using MessagePack;
    using MessagePack.Formatters;

    public sealed class NotifyGridCellPosExchangeMsgFormatter : IMessagePackFormatter<global::Models.Msgs.NotifyGridCellPosExchangeMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.NotifyGridCellPosExchangeMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver resolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.LineGridId);
            resolver.GetFormatterWithVerify<global::Models.Msgs.LineCellPositionExchangeInfo>().Serialize(ref writer, value.Exchange, options);
        }

        public global::Models.Msgs.NotifyGridCellPosExchangeMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Nil input throws InvalidOperationException.
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            IFormatterResolver resolver = options.Resolver;
            int length = reader.ReadArrayHeader();
            long ____LineGridId = default(long);
            // Exchange starts as its type's default and keeps that value when the array holds only
            // the grid id.
            global::Models.Msgs.LineCellPositionExchangeInfo ____Exchange = default(global::Models.Msgs.LineCellPositionExchangeInfo);
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        ____LineGridId = reader.ReadInt64();
                        break;
                    case 1:
                        // The nested formatter must consume exactly its own value so the loop's
                        // next index lines up, and an unresolvable type makes
                        // GetFormatterWithVerify throw.
                        ____Exchange = resolver.GetFormatterWithVerify<global::Models.Msgs.LineCellPositionExchangeInfo>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }

            }

            var ____result = new global::Models.Msgs.NotifyGridCellPosExchangeMsg();
            ____result.LineGridId = ____LineGridId;
            ____result.Exchange = ____Exchange;
            return ____result;
        }
    }
}
