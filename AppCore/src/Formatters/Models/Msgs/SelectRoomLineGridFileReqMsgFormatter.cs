/*
 * Converts SelectRoomLineGridFileReqMsg to and from a one-element MessagePack array containing the
 * LineGridFile string. Its layout matches the notify message for the same field, so the bytes of a
 * payload do not show which of the two it is. The type chosen by the calling code decides how the
 * payload is read.
 */
using System;
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class SelectRoomLineGridFileReqMsgFormatter : IMessagePackFormatter<SelectRoomLineGridFileReqMsg>
    {
        public void Serialize(
            ref MessagePackWriter writer,
            SelectRoomLineGridFileReqMsg value,
            MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;

            writer.WriteArrayHeader(1);
            // Serialize reads value.LineGridFile directly, so value itself must not be null.
            FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Serialize(ref writer, value.LineGridFile, options);
        }

        public SelectRoomLineGridFileReqMsg Deserialize(
            ref MessagePackReader reader,
            MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;

            var length = reader.ReadArrayHeader();
            // Stays null when the incoming array is empty.
            string _LineGridFile = default(string);
            

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // A non-string at index 0 makes the string formatter throw.
                        _LineGridFile = FormatterResolverExtensions.GetFormatterWithVerify<string>(formatterResolver).Deserialize(ref reader, options);
                        break;
                    default:
                        // Later entries are read past and discarded.
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.SelectRoomLineGridFileReqMsg();
            ____result.LineGridFile = _LineGridFile;
            

            return ____result;
        }
    }
}
