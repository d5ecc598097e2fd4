/*
 * Converts BatchTakeMissionAwardReqMsg to and from a one-element MessagePack array that holds its
 * MissionType. The MissionType is encoded by whatever formatter the options' resolver supplies for
 * that type. Serialize and Deserialize must agree on element order, because fields are matched by
 * position, not by name.
 */
using System;
using Models;
using Models.Msgs;
using MessagePack;
using MessagePack.Formatters;


namespace AppCore.Formatters.Models.Msgs
{
    public sealed class BatchTakeMissionAwardReqMsgFormatter : IMessagePackFormatter<BatchTakeMissionAwardReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, BatchTakeMissionAwardReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // Index 0 of the array; the resolver lookup throws if no formatter for MissionType is
            // registered.
            formatterResolver.GetFormatterWithVerify<MissionType>().Serialize(ref writer, value.Type, options);
        }
    
        public BatchTakeMissionAwardReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __Type__ = default(MissionType);
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __Type__ = formatterResolver.GetFormatterWithVerify<MissionType>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Elements past index 0 are skipped, so a longer array still reads; a
                        // zero-length array leaves Type at its default.
                        reader.Skip();
                        break;
                }
            }
            var ____result = new global::Models.Msgs.BatchTakeMissionAwardReqMsg();
            ____result.Type = __Type__;
            return ____result;
        }
    }
}
