/*
 * Encodes a ReportOperationMsg as the two-slot array [Reason, Remark] and decodes it by position.
 * Reason is an OperationLogReason handled by the resolver's formatter for that enum, and Remark is
 * a string handled by the resolver's string formatter, so neither value is written directly on the
 * writer.
 */
using MessagePack;
using MessagePack.Formatters;
using System;
using Models.Msgs;
using Models;
using Network;

namespace AppCore.Formatters.Models.Msgs
{
	public sealed class ReportOperationMsgFormatter : IMessagePackFormatter<ReportOperationMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ReportOperationMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver resolver = options.Resolver;
            writer.WriteArrayHeader(2);
            resolver.GetFormatterWithVerify<global::Models.OperationLogReason>().Serialize(ref writer, value.Reason, options);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Remark, options);
        }
        public ReportOperationMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            IFormatterResolver resolver = options.Resolver;
            int num = reader.ReadArrayHeader();
            // Defaults to the enum's zero value when the array has no slot 0.
            global::Models.OperationLogReason reason = (global::Models.OperationLogReason)0;
            string remark = null;
            for (int i = 0; i < num; i++)
            {
                int num2 = i;
                // Slot 0 must be read as the enum and slot 1 as the string; reordering either
                // method alone would feed each formatter the wrong value.
                switch (num2)
                {
                    case 0:
                        reason = resolver.GetFormatterWithVerify<global::Models.OperationLogReason>().Deserialize(ref reader, options);
                        break;
                    case 1:
                        // A nil remark comes back as null.
                        remark = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            return new ReportOperationMsg { Reason = reason, Remark = remark };
        }
    }
}
