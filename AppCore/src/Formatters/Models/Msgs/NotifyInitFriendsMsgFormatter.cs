/*
 * Converts NotifyInitFriendsMsg to and from a one-element MessagePack array whose entry is the
 * Friends list. The list is written and read through the resolver's formatter for a List of
 * Models.Friend. That formatter in turn needs a formatter for Friend, so both must be available
 * from the options' resolver.
 */
using System;
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class NotifyInitFriendsMsgFormatter : IMessagePackFormatter<NotifyInitFriendsMsg>
    {
        public void Serialize(
            ref MessagePackWriter writer,
            NotifyInitFriendsMsg value,
            MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;

            writer.WriteArrayHeader(1);
            // The list becomes an array nested inside the outer one-element array, with one inner
            // element per friend.
            FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Models.Friend>>(formatterResolver).Serialize(ref writer, value.Friends, options);
        }

        public NotifyInitFriendsMsg Deserialize(
            ref MessagePackReader reader,
            MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;

            var length = reader.ReadArrayHeader();
            // Left null when the outer array is empty, so code that reads Friends must handle null
            // as well as an empty list.
            global::System.Collections.Generic.List<global::Models.Friend> _Friends = default(global::System.Collections.Generic.List<global::Models.Friend>);
            

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        _Friends = FormatterResolverExtensions.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Models.Friend>>(formatterResolver).Deserialize(ref reader, options);
                        break;
                    default:
                        // Extra outer entries are skipped without being decoded.
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.NotifyInitFriendsMsg();
            ____result.Friends = _Friends;
            

            return ____result;
        }
    }
}
