/*
 * Encodes a NotifyContestReadyMsg as a MessagePack array with one integer, RemainingReadyTime, and
 * decodes it by position.
 */
using MessagePack;
using MessagePack.Formatters;
using System;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class NotifyContestReadyMsgFormatter : IMessagePackFormatter<NotifyContestReadyMsg>
    {

        public void Serialize(ref MessagePackWriter writer, NotifyContestReadyMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver formatterResolver = options.Resolver;
            
            // Even a single field is wrapped in an array, so Deserialize can read the header and
            // skip anything beyond index 0.
            writer.WriteArrayHeader(1);
            writer.Write(value.RemainingReadyTime);
        }

        public NotifyContestReadyMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            IFormatterResolver formatterResolver = options.Resolver;
            
            int num = reader.ReadArrayHeader();
            // RemainingReadyTime defaults to 0 when the array is empty. On the receiving side, a 0
            // therefore cannot be told apart from an explicit zero.
            int remainingReadyTime = 0;
            

            for (int i = 0; i < num; i++)
            {
                switch (i)
                {
					case 0:
						remainingReadyTime = reader.ReadInt32();
						break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var result = new global::Models.Msgs.NotifyContestReadyMsg();
            result.RemainingReadyTime = remainingReadyTime;
            return result;
        }

    }
}
