/*
 * Writes a ShareCode as a five-element MessagePack array in a fixed order (sign, timestamp, type,
 * sharer id, room id) and reads it back by position. A null value becomes nil, and nil reads back
 * as null. The string and ShareType elements go through the resolver from the options, while the
 * numbers are written directly.
 */
using System;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.AppCore
{
    public sealed class ShareCodeFormatter : IMessagePackFormatter<ShareCode>
    {
        public void Serialize(ref MessagePackWriter writer, ShareCode value, MessagePackSerializerOptions options) {
            if (value == null) {
                writer.WriteNil();
                return;
            }

            IFormatterResolver resolver = options.Resolver;
            // The element count and the write order must match the case indices in Deserialize, so
            // reordering fields changes the format.
            writer.WriteArrayHeader(5);
            // GetFormatterWithVerify throws if the resolver has no formatter for the type instead
            // of returning null.
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Sign, options);
            writer.Write(value.Timestamp);
            resolver.GetFormatterWithVerify<ShareType>().Serialize(ref writer, value.Type, options);
            writer.Write(value.SharerId);
            writer.Write(value.RoomId);
        }

        public ShareCode Deserialize(ref MessagePackReader reader
            , MessagePackSerializerOptions options) {
            if (reader.TryReadNil()) {
                return null;
            }

            IFormatterResolver resolver = options.Resolver;
            int nilOrArrayHeader = reader.ReadArrayHeader();
            // These defaults survive whenever the array is shorter; for example, a three-element
            // array yields SharerId 0 and RoomId 0.
            string sign = null;
            long timestamp = 0L;
            ShareType shareType = ShareType.Normal;
            int sharerId = 0;
            long roomId = 0L;

            // Elements are matched by index, not by name, so the position alone decides which
            // field gets a value.
            for (var i = 0; i < nilOrArrayHeader; i++) {
                switch (i) {
                    case 0:
                        sign = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 1:
                        timestamp = reader.ReadInt64();
                        continue;
                    case 2:
                        shareType = resolver.GetFormatterWithVerify<ShareType>().Deserialize(ref reader, options);
                        continue;
                    case 3:
                        sharerId = reader.ReadInt32();
                        continue;
                    case 4: roomId = reader.ReadInt64();
                        continue;
                    // Elements past index 4 are skipped, so a longer array still reads its first
                    // five fields.
                    default:
                        reader.Skip();
                        continue;
                }
            }

            return new ShareCode() {
                Sign = sign,
                Timestamp = timestamp,
                Type = shareType,
                SharerId = sharerId,
                RoomId = roomId,
            };
        }
    }
}
