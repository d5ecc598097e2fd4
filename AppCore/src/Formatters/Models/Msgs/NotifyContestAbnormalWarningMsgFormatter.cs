/*
 * Encodes NotifyContestAbnormalWarningMsg, which has no fields, as an empty MessagePack array;
 * decoding skips every element of the incoming array and returns a fresh message.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;
using Models.Msgs;
using System;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class NotifyContestAbnormalWarningMsgFormatter : IMessagePackFormatter<NotifyContestAbnormalWarningMsg>
    {

        public void Serialize(ref MessagePackWriter writer, NotifyContestAbnormalWarningMsg value, MessagePackSerializerOptions options)
        {
            _ = options.Resolver;
            // The zero count means nothing else belongs to this value in the stream.
            writer.WriteArrayHeader(0);
        }

        public NotifyContestAbnormalWarningMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Only a nil value is refused; any array, empty or not, produces the same empty
            // message.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            _ = options.Resolver;
            var length = reader.ReadArrayHeader();
            for (int i = 0; i < length; i++)
            {
                reader.Skip();
            }

            var ____result = new NotifyContestAbnormalWarningMsg();

            return ____result;
        }
    }
}
