/*
 * Converts BatchTakeMissionAwardRspMsg to and from a two-element MessagePack array: the int
 * ErrorCode at index 0, then the DefineNames string list at index 1. The list goes through the
 * resolver's List<string> formatter. Deserialize reads elements by position, so the order written
 * in Serialize is the wire layout.
 */
using System;
using System.Collections.Generic;
using Models.Msgs;
using MessagePack;
using MessagePack.Formatters;


namespace AppCore.Formatters.Models.Msgs
{
    public sealed class BatchTakeMissionAwardRspMsgFormatter : IMessagePackFormatter<BatchTakeMissionAwardRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, BatchTakeMissionAwardRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            // The list formatter writes nil for a null DefineNames, and that nil decodes back as
            // null rather than as an empty list.
            formatterResolver.GetFormatterWithVerify<List<string>>().Serialize(ref writer, value.DefineNames, options);
        }
    
        public BatchTakeMissionAwardRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(int);
            var __DefineNames__ = default(List<string>);
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        __DefineNames__ = formatterResolver.GetFormatterWithVerify<List<string>>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Indexes beyond 1 are skipped; with a one-element array DefineNames stays
                        // null, and with an empty array ErrorCode is also 0.
                        reader.Skip();
                        break;
                }
            }
            var ____result = new global::Models.Msgs.BatchTakeMissionAwardRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            ____result.DefineNames = __DefineNames__;
            return ____result;
        }
    }
}
