/*
 * Encodes BatchJoinFamiliesReqMsg as a one-element MessagePack array whose only slot holds the
 * FamilyIds long array, handing that array's encoding to the formatter the options' resolver
 * supplies. Deserialize mirrors this through the same resolver lookup.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;
using Models.Msgs;
using System;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class BatchJoinFamiliesReqMsgFormatter : IMessagePackFormatter<BatchJoinFamiliesReqMsg>
    {

        public void Serialize(ref MessagePackWriter writer, BatchJoinFamiliesReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // GetFormatterWithVerify throws if the resolver has no formatter for long[], so the
            // configured resolver must cover that type in both directions.
            formatterResolver.GetFormatterWithVerify<long[]>().Serialize(ref writer, value.FamilyIds, options);
        }

        public BatchJoinFamiliesReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // Stays null when the incoming array is empty, so users of the result may see a null
            // FamilyIds.
            var _FamilyIds = default(long[]);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        _FamilyIds = formatterResolver.GetFormatterWithVerify<long[]>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new BatchJoinFamiliesReqMsg();
            ____result.FamilyIds = _FamilyIds;
            return ____result;
        }
    }
}
