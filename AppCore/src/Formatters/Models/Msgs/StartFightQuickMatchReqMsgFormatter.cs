/*
 * Converts StartFightQuickMatchReqMsg to and from a one-element MessagePack array containing the
 * MapName string, encoded by the resolver's string formatter.
 */
using System;
using Models.Msgs;
using MessagePack;
using MessagePack.Formatters;


namespace AppCore.Formatters.Models.Msgs
{
    public sealed class StartFightQuickMatchReqMsgFormatter : IMessagePackFormatter<StartFightQuickMatchReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, StartFightQuickMatchReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // A null MapName is written as nil and comes back as null.
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.MapName, options);
        }
    
        public StartFightQuickMatchReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            var formatterResolver = options.Resolver;
            // Length is the element count the sender wrote, which may differ from the 1 written by
            // Serialize.
            var length = reader.ReadArrayHeader();
            // Defaults to null, so an empty array produces a request with no MapName.
            var __MapName__ = default(string);
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __MapName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        // Any extra element is skipped; only index 0 is mapped to a field.
                        break;
                }
            }
            var ____result = new global::Models.Msgs.StartFightQuickMatchReqMsg();
            ____result.MapName = __MapName__;
            return ____result;
        }
    }
}
