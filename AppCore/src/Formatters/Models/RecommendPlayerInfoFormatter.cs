/*
 * Converts RecommendPlayerInfo objects to and from a three-element MessagePack array holding
 * UserId, Tag and a nested PlayerInfo. A null object is written and read as nil. Tag and
 * PlayerInfo go through formatters from options.Resolver. Unlike the other records here, the array
 * has no SyncId; UserId is at index 0.
 */
using System;
using MessagePack;
using MessagePack.Formatters;
using Models;

namespace AppCore.Formatters.Models
{
    public sealed class RecommendPlayerInfoFormatter : IMessagePackFormatter<RecommendPlayerInfo>
    {
        public void Serialize(ref MessagePackWriter writer, RecommendPlayerInfo value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var formatterResolver = options.Resolver;
            // Three must match the writes below.
            writer.WriteArrayHeader(3);
            writer.Write(value.UserId);
            formatterResolver.GetFormatterWithVerify<RecommendPlayerTag>().Serialize(ref writer, value.Tag, options);
            // PlayerInfo is written as one nested element by the resolver's formatter for that
            // type; GetFormatterWithVerify fails if none is registered.
            formatterResolver.GetFormatterWithVerify<global::Models.PlayerInfo>().Serialize(ref writer, value.PlayerInfo, options);
        }

        public RecommendPlayerInfo Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            var formatterResolver = options.Resolver;
            // A length of 2 leaves PlayerInfo null; elements past index 2 are skipped.
            var length = reader.ReadArrayHeader();
            var __UserId__ = default(Int32);
            var __Tag__ = default(RecommendPlayerTag);
            var __PlayerInfo__ = default(global::Models.PlayerInfo);
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __UserId__ = reader.ReadInt32();
                        continue;
                    case 1:
                        __Tag__ = formatterResolver.GetFormatterWithVerify<RecommendPlayerTag>().Deserialize(ref reader, options);
                        continue;
                    case 2:
                        // If the element here is nil, PlayerInfo stays null on the result.
                        __PlayerInfo__ = formatterResolver.GetFormatterWithVerify<global::Models.PlayerInfo>().Deserialize(ref reader, options);
                        continue;
                    default:
                        reader.Skip();
                        continue;
                }
            }

            var ____result = new RecommendPlayerInfo();
            ____result.UserId = __UserId__;
            ____result.Tag = __Tag__;
            ____result.PlayerInfo = __PlayerInfo__;
            return ____result;
        }
    }
}
