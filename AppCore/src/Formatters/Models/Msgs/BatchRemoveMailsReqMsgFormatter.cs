/*
 * Converts a BatchRemoveMailsReqMsg to a one-entry MessagePack array holding MailIds, and back.
 * The int array is written and read by the int[] formatter found in options.Resolver, so its
 * element encoding is decided there.
 */
using System;
using MessagePack;
using MessagePack.Formatters;
using Models;
using Models.Msgs;
using System.Buffers;
using AppCore.Formatters.Models;
namespace AppCore.Formatters.Models.Msgs
{
    public sealed class BatchRemoveMailsReqMsgFormatter : IMessagePackFormatter<global::Models.Msgs.BatchRemoveMailsReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.BatchRemoveMailsReqMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver formatterResolver = options.Resolver;
            // The header count of 1 matches the single value written next.
            writer.WriteArrayHeader(1);
            formatterResolver.GetFormatterWithVerify<int[]>().Serialize(ref writer, value.MailIds, options);
        }

        public global::Models.Msgs.BatchRemoveMailsReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Nil where the array header should be throws InvalidOperationException instead of
            // returning a null message.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            IFormatterResolver formatterResolver = options.Resolver;
            int num = reader.ReadArrayHeader();
            int[] mailIds = default(int[]);
            // Index 0 fills MailIds; every later index falls to default and is skipped, and an
            // empty array leaves MailIds null.
            for (int i = 0; i < num; i++)
            {
                int num2 = i;
                switch (num2)
                {
                    case 0:
                        mailIds = formatterResolver.GetFormatterWithVerify<int[]>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            return new global::Models.Msgs.BatchRemoveMailsReqMsg
            {
                MailIds = mailIds
            };
        }
    }
}
