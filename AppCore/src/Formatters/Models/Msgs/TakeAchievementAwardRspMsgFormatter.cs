/*
 * Converts a TakeAchievementAwardRspMsg to and from a two-element MessagePack array: the integer
 * ErrorCode at index 0 and the DefineName string at index 1, read through the resolver's string
 * formatter. Deserialize matches these by position.
 */
using Models.Msgs;
using MessagePack;
using MessagePack.Formatters;
using System;
using Models;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class TakeAchievementAwardRspMsgFormatter : IMessagePackFormatter<TakeAchievementAwardRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, TakeAchievementAwardRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            // DefineName is written second, matching case 1 in Deserialize.
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DefineName, options);
        }

        public TakeAchievementAwardRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
if (reader.TryReadNil())
{
    throw new InvalidOperationException("typecode is null, struct not supported");
}

var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(int);
            var __DefineName__ = default(string);

            // Fields are collected into locals and copied onto a new message after the loop, so
            // the result is built only after the whole array has been consumed. A one-element
            // array leaves DefineName null.
            for (int i = 0; i < length; i++)
            {
                switch (i)
    {
        case 0:
            __ErrorCode__ = reader.ReadInt32();
            break;
        case 1:
            __DefineName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
            break;
        default:
            reader.Skip();
            break;
    }
            }

            var ____result = new TakeAchievementAwardRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            ____result.DefineName = __DefineName__;
            return ____result;
        }
    }
}
