/*
 * Converts GetFightReplayDataReqMsg to and from a one-element MessagePack array whose index 0
 * holds FightId as a 64-bit integer. Serialize and Deserialize must agree on that position.
 */
using Models;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class GetFightReplayDataReqMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<GetFightReplayDataReqMsg>
    {
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, GetFightReplayDataReqMsg value, global::MessagePack.MessagePackSerializerOptions options)
        {

            // The header count must equal the single write that follows.
            writer.WriteArrayHeader(1);
            writer.Write(value.FightId);
        }

        public GetFightReplayDataReqMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                // A nil in place of the array is rejected with an exception.
                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
            }


            var length = reader.ReadArrayHeader();
            var __FightId__ = default(long);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // ReadInt64 accepts any MessagePack integer encoding, so a FightId written
                        // compactly, such as 42 in one byte, reads back as 42L.
                        __FightId__ = reader.ReadInt64();
                        break;
                    default:
                        // Extra elements are skipped, and an empty array leaves FightId at 0.
                        reader.Skip();
                        break;
                }
            }

            return new GetFightReplayDataReqMsg
            {
                FightId = __FightId__,
            };
        }
    }
}
