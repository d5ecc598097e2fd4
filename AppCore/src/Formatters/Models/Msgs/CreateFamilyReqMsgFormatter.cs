/*
 * Turns CreateFamilyReqMsg into a one-element MessagePack array holding the Name string, written
 * through the resolver's string formatter, and rebuilds the message from such an array. Position 0
 * is the only one read; further elements are skipped.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;
using Models.Msgs;
using System;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class CreateFamilyReqMsgFormatter : IMessagePackFormatter<CreateFamilyReqMsg>
    {

        public void Serialize(ref MessagePackWriter writer, CreateFamilyReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // The string goes through the resolver rather than a direct write, so whatever string
            // formatter the options resolve to decides how Name, including a null Name, is
            // encoded.
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Name, options);
        }

        public CreateFamilyReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // Remains null if the array has no elements.
            var _Name = default(string);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        _Name = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new CreateFamilyReqMsg();
            ____result.Name = _Name;
            return ____result;
        }
    }
}
