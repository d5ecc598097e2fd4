/*
 * Converts MessageBoardItem objects to and from an 11-element MessagePack array, one element per
 * property, in an order both methods must share. Serialize writes the numbers and flags straight
 * to the writer and sends the strings and the Sex enum through formatters taken from the options'
 * resolver. Deserialize reads the array by position into locals and builds the object only at the
 * end. Elements are matched by position rather than name, so reordering or inserting a property on
 * one side alone shifts every later field.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;

namespace AppCore.Formatters.Models
{
    /// <summary>
    /// Serializer for Models.MessageBoardItem.
    /// </summary>
    public sealed class MessageBoardItemFormatter : IMessagePackFormatter<MessageBoardItem>
    {
        public void Serialize(
            ref MessagePackWriter writer,
            MessageBoardItem value,
            MessagePackSerializerOptions options
        )
        {
            // A null item is written as a single nil instead of an array, and Deserialize turns
            // that nil back into null.
            if (value is null)
            {
                writer.WriteNil();
                return;
            }

            IFormatterResolver formatterResolver = options.Resolver;
            // The count here must equal the number of writes below, because a reader trusts it to
            // know where this item ends.
            writer.WriteArrayHeader(11);
            writer.Write(value.Id);
            writer.Write(value.UserId);
            // Text fields go through the resolver's string formatter, which also covers a null
            // NickName, HeadIcon, HeadFrame or Content.
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.NickName, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.HeadIcon, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.HeadFrame, options);
            // How Sex is encoded depends on the resolver's formatter for that enum, so Deserialize
            // must be given a resolver with the same formatter.
            formatterResolver.GetFormatterWithVerify<global::Models.Sex>().Serialize(ref writer, value.Sex, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Content, options);
            writer.Write(value.Timestamp);
            writer.Write(value.LikeCount);
            writer.Write(value.HasLiked);
            writer.Write(value.IsTop);
        }

        public MessageBoardItem Deserialize(
            ref MessagePackReader reader,
            MessagePackSerializerOptions options
        )
        {
            if (reader.TryReadNil())
            {
                return default;
            }

            IFormatterResolver formatterResolver = options.Resolver;
            // length is the element count actually present in the data, and it may differ from 11.
            int length = reader.ReadArrayHeader();
            long idValue = default(long);
            int userIdValue = default(int);
            string nickNameValue = default(string);
            string headIconValue = default(string);
            string headFrameValue = default(string);
            global::Models.Sex sexValue = default(global::Models.Sex);
            string contentValue = default(string);
            long timestampValue = default(long);
            int likeCountValue = default(int);
            bool hasLikedValue = default(bool);
            bool isTopValue = default(bool);
            // Elements are read by index only. With 9 elements, Id through LikeCount are filled
            // and HasLiked and IsTop stay false.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        idValue = reader.ReadInt64();
                        continue;
                    case 1:
                        userIdValue = reader.ReadInt32();
                        continue;
                    case 2:
                        nickNameValue = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 3:
                        headIconValue = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 4:
                        headFrameValue = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 5:
                        sexValue = formatterResolver.GetFormatterWithVerify<global::Models.Sex>().Deserialize(ref reader, options);
                        continue;
                    case 6:
                        contentValue = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 7:
                        timestampValue = reader.ReadInt64();
                        continue;
                    case 8:
                        likeCountValue = reader.ReadInt32();
                        continue;
                    case 9:
                        hasLikedValue = reader.ReadBoolean();
                        continue;
                    case 10:
                        isTopValue = reader.ReadBoolean();
                        continue;
                    default:
                        // Elements past index 10, such as a 12th, are skipped whole, so the reader
                        // still ends exactly after this array.
                        reader.Skip();
                        continue;
                }
            }

            // Any property whose element was missing keeps its type's default, such as 0, false or
            // null.
            var ____result = new global::Models.MessageBoardItem();
            ____result.Id = idValue;
            ____result.UserId = userIdValue;
            ____result.NickName = nickNameValue;
            ____result.HeadIcon = headIconValue;
            ____result.HeadFrame = headFrameValue;
            ____result.Sex = sexValue;
            ____result.Content = contentValue;
            ____result.Timestamp = timestampValue;
            ____result.LikeCount = likeCountValue;
            ____result.HasLiked = hasLikedValue;
            ____result.IsTop = isTopValue;
            return ____result;
        }
    }
}
