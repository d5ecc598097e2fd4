/*
 * Converts ReportAddMissionProgressReqMsg to and from a one-element MessagePack array holding the
 * DefineName string at index 0, encoded through the resolver's string formatter.
 */
using System;
using Models.Msgs;
using MessagePack;
using MessagePack.Formatters;


namespace AppCore.Formatters.Models.Msgs
{
    public sealed class ReportAddMissionProgressReqMsgFormatter : IMessagePackFormatter<ReportAddMissionProgressReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ReportAddMissionProgressReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // The string formatter writes nil for a null DefineName, and that nil decodes back to
            // null rather than to an empty string.
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DefineName, options);
        }
    
        public ReportAddMissionProgressReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // Starts null so that an empty array leaves DefineName null.
            var __DefineName__ = default(string);
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __DefineName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        // Elements after index 0 are skipped, so longer arrays still decode.
                        break;
                }
            }
            var ____result = new global::Models.Msgs.ReportAddMissionProgressReqMsg();
            ____result.DefineName = __DefineName__;
            return ____result;
        }
    }
}
