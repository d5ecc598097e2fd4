/*
 * Converts a DrawPropsCardReqMsg to and from a one-element MessagePack array holding its Type. The
 * encoding of Type comes from whatever formatter the options' resolver supplies for
 * PropsPackageType. Fields are matched by array position rather than by name, so Serialize and
 * Deserialize must keep the same order.
 */
using Models.Msgs;
using MessagePack;
using MessagePack.Formatters;
using System;
using Models;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class DrawPropsCardReqMsgFormatter : IMessagePackFormatter<DrawPropsCardReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, DrawPropsCardReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // GetFormatterWithVerify throws if the resolver has no formatter for PropsPackageType,
            // and by then the array header has already been written.
            formatterResolver.GetFormatterWithVerify<PropsPackageType>().Serialize(ref writer, value.Type, options);
        }

        public DrawPropsCardReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
if (reader.TryReadNil())
{
    throw new InvalidOperationException("typecode is null, struct not supported");
}

var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __Type__ = default(PropsPackageType);

            // An empty array leaves Type at its default value. Any element past index 0 is
            // consumed by Skip, so the reader ends after the whole array.
            for (int i = 0; i < length; i++)
            {
                switch (i)
    {
        case 0:
            __Type__ = formatterResolver.GetFormatterWithVerify<PropsPackageType>().Deserialize(ref reader, options);
            break;
        default:
            reader.Skip();
            break;
    }
            }

            var ____result = new DrawPropsCardReqMsg();
            ____result.Type = __Type__;
            return ____result;
        }
    }
}
