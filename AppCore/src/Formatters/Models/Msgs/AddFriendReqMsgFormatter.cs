/*
 * Converts AddFriendReqMsg to a one-element MessagePack array holding FriendId, and back again.
 * Deserialize reads entries by position, so both methods must keep FriendId at index 0.
 */
using System;
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class AddFriendReqMsgFormatter : IMessagePackFormatter<AddFriendReqMsg>
    {
        public void Serialize(
            ref MessagePackWriter writer,
            AddFriendReqMsg value,
            MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;

            // The header count must equal the number of values written after it, which here is one
            // int.
            writer.WriteArrayHeader(1);
            writer.Write(value.FriendId);
        }

        public AddFriendReqMsg Deserialize(
            ref MessagePackReader reader,
            MessagePackSerializerOptions options)
        {
            // A nil where the array should be throws an exception instead of giving a null
            // message.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;

            var length = reader.ReadArrayHeader();
            var _FriendId = default(int);
            

            // Reading by index accepts other lengths: [] leaves FriendId at 0, and [7, 9] gives 7
            // with the 9 skipped.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        _FriendId = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.AddFriendReqMsg();
            ____result.FriendId = _FriendId;
            

            return ____result;
        }
    }
}
