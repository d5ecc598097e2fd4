/*
 * Converts Photo objects to and from a seven-element MessagePack array: SyncId, UserId, Id,
 * ImageName, Timestamp, LikeCount and ImageState. Integers are written and read directly, and the
 * string and the ImageState enum go through formatters from the options' resolver. Deserialize
 * assigns values by array index, so both methods must keep the same order.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;

namespace AppCore.Formatters.Models
{
    /// <summary>
    /// Serializer for Models.Photo.
    /// </summary>
    public sealed class PhotoFormatter : IMessagePackFormatter<Photo>
    {
        public void Serialize(
            ref MessagePackWriter writer,
            Photo value,
            MessagePackSerializerOptions options
        )
        {
            // A null photo is written as nil, and Deserialize returns null when it reads nil.
            if (value is null)
            {
                writer.WriteNil();
                return;
            }

            IFormatterResolver formatterResolver = options.Resolver;
            // The count of seven must match the writes below, because the reader uses it to find
            // where the photo ends.
            writer.WriteArrayHeader(7);
            writer.Write(value.SyncId);
            writer.Write(value.UserId);
            // Id is a long while UserId is an int, so index 2 must be read with ReadInt64 and
            // index 1 with ReadInt32.
            writer.Write(value.Id);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.ImageName, options);
            writer.Write(value.Timestamp);
            writer.Write(value.LikeCount);
            // ImageState is last, and its encoding depends on the resolver's formatter for that
            // enum.
            formatterResolver.GetFormatterWithVerify<global::Models.ImageState>().Serialize(ref writer, value.ImageState, options);
        }

        public Photo Deserialize(
            ref MessagePackReader reader,
            MessagePackSerializerOptions options
        )
        {
            if (reader.TryReadNil())
            {
                return default;
            }

            IFormatterResolver formatterResolver = options.Resolver;
            int length = reader.ReadArrayHeader();
            long syncIdValue = default(long);
            int userIdValue = default(int);
            long idValue = default(long);
            string imageNameValue = default(string);
            long timestampValue = default(long);
            int likeCountValue = default(int);
            global::Models.ImageState imageStateValue = default(global::Models.ImageState);
            // A six-element array leaves ImageState at the enum's zero value. Indexes past 6 are
            // skipped.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        syncIdValue = reader.ReadInt64();
                        continue;
                    case 1:
                        userIdValue = reader.ReadInt32();
                        continue;
                    case 2:
                        idValue = reader.ReadInt64();
                        continue;
                    case 3:
                        imageNameValue = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 4:
                        timestampValue = reader.ReadInt64();
                        continue;
                    case 5:
                        likeCountValue = reader.ReadInt32();
                        continue;
                    case 6:
                        imageStateValue = formatterResolver.GetFormatterWithVerify<global::Models.ImageState>().Deserialize(ref reader, options);
                        continue;
                    default:
                        reader.Skip();
                        continue;
                }
            }

            // The photo is built only after the whole array has been consumed, and missing fields
            // keep their defaults.
            var ____result = new global::Models.Photo();
            ____result.SyncId = syncIdValue;
            ____result.UserId = userIdValue;
            ____result.Id = idValue;
            ____result.ImageName = imageNameValue;
            ____result.Timestamp = timestampValue;
            ____result.LikeCount = likeCountValue;
            ____result.ImageState = imageStateValue;
            return ____result;
        }
    }
}
