/*
 * Maps AddFriendRspMsg to a two-element MessagePack array of ErrorCode then Friend. Friend is
 * handed to whatever formatter the options' resolver supplies for Models.Friend. Deserialize
 * follows the same order by index, so reordering one method without the other swaps the fields.
 */
using System;
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class AddFriendRspMsgFormatter : IMessagePackFormatter<AddFriendRspMsg>
    {
        public void Serialize(
            ref MessagePackWriter writer,
            AddFriendRspMsg value,
            MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;

            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            // GetFormatterWithVerify throws if the resolver has no formatter for Friend, so that
            // type must be registered before this message is sent.
            FormatterResolverExtensions.GetFormatterWithVerify<global::Models.Friend>(formatterResolver).Serialize(ref writer, value.Friend, options);
        }

        public AddFriendRspMsg Deserialize(
            ref MessagePackReader reader,
            MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;

            var length = reader.ReadArrayHeader();
            var _ErrorCode = default(int);
            // Stays null when the array has fewer than two entries; for example, [5] gives
            // ErrorCode 5 and Friend null.
            global::Models.Friend _Friend = default(global::Models.Friend);
            

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        _ErrorCode = reader.ReadInt32();
                        break;
                    case 1:
                        _Friend = FormatterResolverExtensions.GetFormatterWithVerify<global::Models.Friend>(formatterResolver).Deserialize(ref reader, options);
                        break;
                    // Entries past index 1 are read and dropped so the reader ends up after the
                    // whole array.
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.AddFriendRspMsg();
            ____result.ErrorCode = _ErrorCode;            ____result.Friend = _Friend;
            

            return ____result;
        }
    }
}
