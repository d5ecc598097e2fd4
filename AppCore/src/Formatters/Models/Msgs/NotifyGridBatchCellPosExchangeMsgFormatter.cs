/*
 * Converts a NotifyGridBatchCellPosExchangeMsg to and from a two-element MessagePack array of
 * LineGridId, then BatchExchange as a list of LineCellPositionExchangeInfo. The list, and through
 * it each entry, is handled by formatters from the options' resolver, so
 * LineCellPositionExchangeInfo must be resolvable on both ends.
 */
namespace AppCore.Formatters.Models.Msgs
{
    using System;
    using MessagePack;
    using MessagePack.Formatters;
    using System.Collections.Generic;

    public sealed class NotifyGridBatchCellPosExchangeMsgFormatter : IMessagePackFormatter<global::Models.Msgs.NotifyGridBatchCellPosExchangeMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.NotifyGridBatchCellPosExchangeMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver resolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.LineGridId);
            // GetFormatterWithVerify throws when the resolver cannot supply a formatter for this
            // list type.
            resolver.GetFormatterWithVerify<List<global::Models.Msgs.LineCellPositionExchangeInfo>>().Serialize(ref writer, value.BatchExchange, options);
        }

        public global::Models.Msgs.NotifyGridBatchCellPosExchangeMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Nil input raises InvalidOperationException.
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            IFormatterResolver resolver = options.Resolver;
            int length = reader.ReadArrayHeader();
            long ____LineGridId = default(long);
            // BatchExchange remains null when only LineGridId is present.
            List<global::Models.Msgs.LineCellPositionExchangeInfo> ____BatchExchange = null;
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    // Index 0 is the grid id, matching the first Write in Serialize, and elements
                    // past index 1 fall through to Skip.
                    case 0:
                        ____LineGridId = reader.ReadInt64();
                        break;
                    case 1:
                        ____BatchExchange = resolver.GetFormatterWithVerify<List<global::Models.Msgs.LineCellPositionExchangeInfo>>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }

            }

            var ____result = new global::Models.Msgs.NotifyGridBatchCellPosExchangeMsg();
            ____result.LineGridId = ____LineGridId;
            ____result.BatchExchange = ____BatchExchange;
            return ____result;
        }
    }
}
