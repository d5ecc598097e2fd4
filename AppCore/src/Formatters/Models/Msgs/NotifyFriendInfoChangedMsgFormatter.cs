/*
 * Maps NotifyFriendInfoChangedMsg to a two-element MessagePack array: FriendId at index 0 and
 * Info, a PlayerInfo, at index 1. Info is encoded by the formatter that options.Resolver supplies,
 * so that resolver must cover PlayerInfo. Deserialize reads both slots back by position.
 */
using MessagePack;
using Models;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class NotifyFriendInfoChangedMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<NotifyFriendInfoChangedMsg>
    {
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, NotifyFriendInfoChangedMsg value, global::MessagePack.MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // Two matches the two writes below. A new field needs this count raised and a matching
            // case in Deserialize.
            writer.WriteArrayHeader(2);
            writer.Write(value.FriendId);
            // GetFormatterWithVerify throws if the resolver cannot provide a PlayerInfo formatter.
            formatterResolver.GetFormatterWithVerify<global::Models.PlayerInfo>().Serialize(ref writer, value.Info, options);
        }

        public NotifyFriendInfoChangedMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __FriendId__ = default(int);
            var __Info__ = default(global::Models.PlayerInfo);

            // An array with only FriendId leaves Info at default(PlayerInfo). An empty array also
            // leaves FriendId at 0.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __FriendId__ = reader.ReadInt32();
                        break;
                    case 1:
                        __Info__ = formatterResolver.GetFormatterWithVerify<global::Models.PlayerInfo>().Deserialize(ref reader, options);
                        break;
                    // Indexes past 1 are skipped, so extra trailing fields are tolerated.
                    default:
                        reader.Skip();
                        break;
                }
            }

            return new NotifyFriendInfoChangedMsg
            {
                FriendId = __FriendId__,
                Info = __Info__,
            };
        }
    }
}
