/*
 * Converts Mail to and from a nine-element MessagePack array: SyncId, UserId, MailId, Title,
 * Content, Award, State, ReceiveTimestamp and ExpiredTimestamp. Title, Content and Award are
 * strings and State is a MailState enum, all handled by formatters from options.Resolver. The ids
 * and both timestamps are written directly. A null mail writes nil and reads back as null.
 */
using Models;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class MailFormatter : IMessagePackFormatter<global::Models.Mail>
    {

        public void Serialize(ref MessagePackWriter writer, global::Models.Mail value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var formatterResolver = options.Resolver;
            // The header count and write order must agree with the case numbers in Deserialize. A
            // new member goes at index 9, with the count raised to 10.
            writer.WriteArrayHeader(9);
            writer.Write(value.SyncId);
            writer.Write(value.UserId);
            writer.Write(value.MailId);
            // Award is carried as a plain string, and this formatter does not parse it.
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Title, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Content, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Award, options);
            formatterResolver.GetFormatterWithVerify<global::Models.MailState>().Serialize(ref writer, value.State, options);
            // Both timestamps are 64-bit integers read back with ReadInt64, so their values come
            // back without truncation.
            writer.Write(value.ReceiveTimestamp);
            writer.Write(value.ExpiredTimestamp);
        }

        public global::Models.Mail Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            var formatterResolver = options.Resolver;
            // A shorter array keeps trailing defaults. For example, an 8-element array reads
            // everything up to ReceiveTimestamp and leaves ExpiredTimestamp at 0.
            var length = reader.ReadArrayHeader();
            var __SyncId__ = default(long);
            var __UserId__ = default(int);
            var __MailId__ = default(int);
            var __Title__ = default(string);
            var __Content__ = default(string);
            var __Award__ = default(string);
            var __State__ = default(global::Models.MailState);
            var __ReceiveTimestamp__ = default(long);
            var __ExpiredTimestamp__ = default(long);

            for (int i = 0; i < length; i++)
            {
                var key = i;
                switch (key)
                {
                    case 0:
                        __SyncId__ = reader.ReadInt64();
                        break;
                    case 1:
                        __UserId__ = reader.ReadInt32();
                        break;
                    case 2:
                        __MailId__ = reader.ReadInt32();
                        break;
                    case 3:
                        __Title__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 4:
                        __Content__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 5:
                        __Award__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 6:
                        // The resolver's MailState formatter reads one value here, and its
                        // encoding must match the one used in Serialize.
                        __State__ = formatterResolver.GetFormatterWithVerify<global::Models.MailState>().Deserialize(ref reader, options);
                        break;
                    case 7:
                        __ReceiveTimestamp__ = reader.ReadInt64();
                        break;
                    case 8:
                        __ExpiredTimestamp__ = reader.ReadInt64();
                        break;

                    // Elements beyond index 8 are consumed whole and ignored.
                    default:
                        reader.Skip();
                        break;
                }
            }

            // The mail is constructed with the parameterless constructor and filled through
            // setters only after the loop.
            var ____result = new global::Models.Mail();
            ____result.SyncId = __SyncId__;
            ____result.UserId = __UserId__;
            ____result.MailId = __MailId__;
            ____result.Title = __Title__;
            ____result.Content = __Content__;
            ____result.Award = __Award__;
            ____result.State = __State__;
            ____result.ReceiveTimestamp = __ReceiveTimestamp__;
            ____result.ExpiredTimestamp = __ExpiredTimestamp__;
            return ____result;
        }
    }
}
