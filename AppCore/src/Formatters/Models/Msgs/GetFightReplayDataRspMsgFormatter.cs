/*
 * Maps GetFightReplayDataRspMsg to a three-element MessagePack array: ErrorCode at index 0,
 * FightId at 1 and Data at 2. The integers are written directly. The byte array goes through the
 * formatter that options.Resolver supplies for byte[]. Deserialize reads the slots back by
 * position and then builds the message.
 */
using MessagePack;
using Models;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class GetFightReplayDataRspMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<GetFightReplayDataRspMsg>
    {
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, GetFightReplayDataRspMsg value, global::MessagePack.MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // Three matches the three writes below. Changing the field set means updating this
            // count and the case indexes together.
            writer.WriteArrayHeader(3);
            writer.Write(value.ErrorCode);
            writer.Write(value.FightId);
            // Data is serialized through the resolver rather than written as raw bytes here, so
            // the resolver decides how the byte[] is encoded.
            formatterResolver.GetFormatterWithVerify<byte[]>().Serialize(ref writer, value.Data, options);
        }

        public GetFightReplayDataRspMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(int);
            var __FightId__ = default(long);
            var __Data__ = default(byte[]);

            // Missing trailing slots keep their defaults. For example, length 2 leaves Data null,
            // and length 1 also leaves FightId at 0.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        // FightId is read as 64-bit to match the long that Serialize writes.
                        __FightId__ = reader.ReadInt64();
                        break;
                    case 2:
                        __Data__ = formatterResolver.GetFormatterWithVerify<byte[]>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Elements past index 2 are skipped, so newer senders with more fields
                        // still decode.
                        reader.Skip();
                        break;
                }
            }

            return new GetFightReplayDataRspMsg
            {
                ErrorCode = __ErrorCode__,
                FightId = __FightId__,
                Data = __Data__,
            };
        }
    }
}
