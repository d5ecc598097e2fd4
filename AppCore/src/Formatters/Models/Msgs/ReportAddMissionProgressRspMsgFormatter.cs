/*
 * Converts ReportAddMissionProgressRspMsg to and from a two-element MessagePack array: the int
 * ErrorCode at index 0 and the DefineName string at index 1. Deserialize fills temporaries by
 * position and assigns them to a new message only after the whole array is read.
 */
using System;
using Models.Msgs;
using MessagePack;
using MessagePack.Formatters;


namespace AppCore.Formatters.Models.Msgs
{
    public sealed class ReportAddMissionProgressRspMsgFormatter : IMessagePackFormatter<ReportAddMissionProgressRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ReportAddMissionProgressRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            // ErrorCode goes first; reordering these writes would swap the fields for any reader
            // matching by index.
            writer.Write(value.ErrorCode);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DefineName, options);
        }
    
        public ReportAddMissionProgressRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(int);
            var __DefineName__ = default(string);
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // Read as a 32-bit int to match the int written by Serialize.
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        __DefineName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Any element past index 1 is skipped; a one-element array decodes with
                        // DefineName null.
                        reader.Skip();
                        break;
                }
            }
            var ____result = new global::Models.Msgs.ReportAddMissionProgressRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            ____result.DefineName = __DefineName__;
            return ____result;
        }
    }
}
