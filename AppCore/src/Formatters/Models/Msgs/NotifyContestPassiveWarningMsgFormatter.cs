/*
 * Round-trips NotifyContestPassiveWarningMsg, a field-less message, as an empty MessagePack array;
 * Deserialize discards all elements of the array it reads.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;
using Models.Msgs;
using System;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class NotifyContestPassiveWarningMsgFormatter : IMessagePackFormatter<NotifyContestPassiveWarningMsg>
    {

        public void Serialize(ref MessagePackWriter writer, NotifyContestPassiveWarningMsg value, MessagePackSerializerOptions options)
        {
            _ = options.Resolver;
            writer.WriteArrayHeader(0);
        }

        public NotifyContestPassiveWarningMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil here throws InvalidOperationException.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            _ = options.Resolver;
            var length = reader.ReadArrayHeader();
            // Skipping each element keeps the reader aligned with the next value, so an array that
            // does carry elements, such as [1], still decodes and leaves the reader after it.
            for (int i = 0; i < length; i++)
            {
                reader.Skip();
            }

            var ____result = new NotifyContestPassiveWarningMsg();

            return ____result;
        }
    }
}
