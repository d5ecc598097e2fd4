/*
 * Converts TakeMissionAwardRspMsg to and from a two-element MessagePack array: the int ErrorCode
 * at index 0 and the DefineName string at index 1. Values read by position go into temporaries,
 * which are assigned onto a new message after the loop.
 */
using System;
using Models.Msgs;
using MessagePack;
using MessagePack.Formatters;


namespace AppCore.Formatters.Models.Msgs
{
    public sealed class TakeMissionAwardRspMsgFormatter : IMessagePackFormatter<TakeMissionAwardRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, TakeMissionAwardRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(2);
            // ErrorCode is written first because Deserialize expects it at index 0.
            writer.Write(value.ErrorCode);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DefineName, options);
        }
    
        public TakeMissionAwardRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(int);
            // Stays null if the array ends after ErrorCode or if the sender wrote nil.
            var __DefineName__ = default(string);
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
                        // Any element past index 1 is skipped.
                        reader.Skip();
                        break;
                }
            }
            var ____result = new global::Models.Msgs.TakeMissionAwardRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            ____result.DefineName = __DefineName__;
            return ____result;
        }
    }
}
