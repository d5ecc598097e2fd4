using System;
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class NotifySelectRoomLineGridFileMsgFormatter : IMessagePackFormatter<NotifySelectRoomLineGridFileMsg>
    {
        public void Serialize(
            ref MessagePackWriter writer,
            NotifySelectRoomLineGridFileMsg value,
            MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;

            writer.WriteArrayHeader(1);
            // The string goes through the resolver, so the options decide how it is encoded.
            FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Serialize(ref writer, value.LineGridFile, options);
        }

        public NotifySelectRoomLineGridFileMsg Deserialize(
            ref MessagePackReader reader,
            MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;

            var length = reader.ReadArrayHeader();
            // Stays null when the array is empty.
            string _LineGridFile = default(string);
            

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        _LineGridFile = FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        // ["a", "b"] decodes to LineGridFile "a", with "b" skipped here.
                        break;
                }
            }

            var ____result = new global::Models.Msgs.NotifySelectRoomLineGridFileMsg();
            ____result.LineGridFile = _LineGridFile;
            

            return ____result;
        }
    }
}
