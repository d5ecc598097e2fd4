/*
 * Converts HeadFrame objects to and from a 4-element MessagePack array of SyncId, UserId,
 * DefineName and ExpiredTimestamp. The string is handled by the resolver's string formatter, and
 * the numbers are written directly. Deserialize reads by position into locals and then builds the
 * HeadFrame. A null object is encoded as nil.
 */
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class HeadFrameFormatter : IMessagePackFormatter<global::Models.HeadFrame>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.HeadFrame value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var formatterResolver = options.Resolver;
            // Four values follow, matching cases 0 to 3 in Deserialize.
            writer.WriteArrayHeader(4);
            writer.Write(value.SyncId);
            writer.Write(value.UserId);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DefineName, options);
            // ExpiredTimestamp is a long written as a plain integer, and ReadInt64 reads it back.
            writer.Write(value.ExpiredTimestamp);
        }

        public global::Models.HeadFrame Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            var formatterResolver = options.Resolver;
            // A 3-element array leaves ExpiredTimestamp at 0, and positions from 4 onward are
            // skipped.
            var length = reader.ReadArrayHeader();
            var __SyncId__ = default(long);
            var __UserId__ = default(int);
            var __DefineName__ = default(string);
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
                        __DefineName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 3:
                        __ExpiredTimestamp__ = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            // Every property is set, even when its position was missing, in which case it takes
            // its type default.
            var ____result = new global::Models.HeadFrame();
            ____result.SyncId = __SyncId__;
            ____result.UserId = __UserId__;
            ____result.DefineName = __DefineName__;
            ____result.ExpiredTimestamp = __ExpiredTimestamp__;
            return ____result;
        }
    }
}
