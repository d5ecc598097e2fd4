/*
 * Converts FriendPowerRecord objects to and from a 6-element MessagePack array of integers. SyncId
 * is a long, and the user ids and the three power amounts are ints. Serialize writes them in order
 * with direct Write calls. Deserialize reads each position with the matching integer reader,
 * skipping positions it does not know. A null record is encoded as nil.
 */
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class FriendPowerRecordFormatter : IMessagePackFormatter<global::Models.FriendPowerRecord>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.FriendPowerRecord value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var formatterResolver = options.Resolver;
            // Six integers follow, in the same order as the cases in Deserialize.
            writer.WriteArrayHeader(6);
            // Integer writes take the smallest encoding for the value, so small amounts cost one
            // byte each.
            writer.Write(value.SyncId);
            writer.Write(value.UserId);
            writer.Write(value.FriendId);
            // GivenPower, AcceptablePower and AcceptedPower occupy positions 3 to 5. Swapping any
            // two writes would silently swap the values on read.
            writer.Write(value.GivenPower);
            writer.Write(value.AcceptablePower);
            writer.Write(value.AcceptedPower);
        }

        public global::Models.FriendPowerRecord Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            var formatterResolver = options.Resolver;
            // An array shorter than six leaves the later amounts at 0. A length of 3, for example,
            // stops after FriendId.
            var length = reader.ReadArrayHeader();
            var __SyncId__ = default(long);
            var __UserId__ = default(int);
            var __FriendId__ = default(int);
            var __GivenPower__ = default(int);
            var __AcceptablePower__ = default(int);
            var __AcceptedPower__ = default(int);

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
                        __FriendId__ = reader.ReadInt32();
                        break;
                    case 3:
                        __GivenPower__ = reader.ReadInt32();
                        break;
                    case 4:
                        __AcceptablePower__ = reader.ReadInt32();
                        break;
                    case 5:
                        __AcceptedPower__ = reader.ReadInt32();
                        break;
                    // Positions from 6 upward are consumed whole and ignored.
                    default:
                        reader.Skip();
                        break;
                }
            }

            // The record is built after reading, with every property set even when its position
            // was absent.
            var ____result = new global::Models.FriendPowerRecord();
            ____result.SyncId = __SyncId__;
            ____result.UserId = __UserId__;
            ____result.FriendId = __FriendId__;
            ____result.GivenPower = __GivenPower__;
            ____result.AcceptablePower = __AcceptablePower__;
            ____result.AcceptedPower = __AcceptedPower__;
            return ____result;
        }
    }
}
