/*
 * Writes ModifySettingsReqMsg as a one-element MessagePack array holding the Settings string, and
 * reads it back by position. The string goes through the resolver's string formatter both ways, so
 * its encoding follows the options given to each call.
 */
using System;
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class ModifySettingsReqMsgFormatter : IMessagePackFormatter<ModifySettingsReqMsg>
    {
        public void Serialize(
            ref MessagePackWriter writer,
            ModifySettingsReqMsg value,
            MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;

            writer.WriteArrayHeader(1);
            // Settings is stored as one opaque string, and nothing here parses any structure
            // inside it.
            FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Serialize(ref writer, value.Settings, options);
        }

        public ModifySettingsReqMsg Deserialize(
            ref MessagePackReader reader,
            MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;

            var length = reader.ReadArrayHeader();
            // Stays null unless the array has at least one entry.
            string _Settings = default(string);
            

            // For ["x", 4], the loop stores "x" at i = 0 and skips 4 at i = 1.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        _Settings = FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.ModifySettingsReqMsg();
            ____result.Settings = _Settings;
            

            return ____result;
        }
    }
}
