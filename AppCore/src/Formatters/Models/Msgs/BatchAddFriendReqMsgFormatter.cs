/*
 * Serializes BatchAddFriendReqMsg as a one-element MessagePack array whose single entry is the
 * FriendIds int array. That array is written and read through the resolver's formatter for
 * Int32[]. Deserialize builds a new message and copies in only what the incoming array holds, so
 * position 0 is the contract between the two methods.
 */
using System;
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class BatchAddFriendReqMsgFormatter : IMessagePackFormatter<BatchAddFriendReqMsg>
    {
        public void Serialize(
            ref MessagePackWriter writer,
            BatchAddFriendReqMsg value,
            MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;

            writer.WriteArrayHeader(1);
            // The ids form their own inner array inside the one-element outer array.
            FormatterResolverExtensions.GetFormatterWithVerify<global::System.Int32[]>(formatterResolver).Serialize(ref writer, value.FriendIds, options);
        }

        public BatchAddFriendReqMsg Deserialize(
            ref MessagePackReader reader,
            MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;

            var length = reader.ReadArrayHeader();
            // Remains null if the outer array is empty, so callers may see FriendIds as null even
            // though Serialize always writes slot 0.
            global::System.Int32[] _FriendIds = default(global::System.Int32[]);
            

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        _FriendIds = FormatterResolverExtensions.GetFormatterWithVerify<global::System.Int32[]>(formatterResolver).Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.BatchAddFriendReqMsg();
            ____result.FriendIds = _FriendIds;
            

            return ____result;
        }
    }
}
