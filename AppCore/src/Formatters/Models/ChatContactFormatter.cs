/*
 * Converts a ChatContact to and from a MessagePack array of six elements, where each property is
 * identified only by its place in the array, not by a name. Serialize writes the elements in a
 * fixed order and Deserialize reads them back by index, so the two methods must keep the same
 * order. The string, Sex and FamilyIdentity members go through formatters taken from the options'
 * resolver, while UserId is written directly. A null contact travels as MessagePack nil in both
 * directions.
 */
using System.Buffers;
using Common;
using MessagePack;
using MessagePack.Formatters;
using MessagePack.Resolvers;
using Models;

namespace AppCore.Formatters.Models
{
    public sealed class ChatContactFormatter : IMessagePackFormatter<global::Models.ChatContact>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.ChatContact value, MessagePackSerializerOptions options)
        {
            // A null contact is written as a single nil token instead of an array, which the
            // TryReadNil check in Deserialize turns back into null.
            if (value == null)
            {
                writer.WriteNil();
                return;
            }
            
            var resolver = options.Resolver;
            // The header count must equal the number of element writes below, because a reader
            // relies on it to know how many elements follow.
            writer.WriteArrayHeader(6);
            
            // The order of these six writes sets the index that each case in Deserialize expects:
            // UserId is 0, NickName 1, and so on up to Identity at 5.
            writer.Write(value.UserId);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.NickName, options);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.HeadIcon, options);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.HeadFrame, options);
            resolver.GetFormatterWithVerify<global::Models.Sex>().Serialize(ref writer, value.Sex, options);
            resolver.GetFormatterWithVerify<global::Models.FamilyIdentity>().Serialize(ref writer, value.Identity, options);
        }
        
        public global::Models.ChatContact Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }
            
            var resolver = options.Resolver;
            // The length comes from the data, not from the six known fields. A shorter array
            // leaves the remaining locals at their defaults; for example, a length of 4 gives a
            // default Identity. A longer array has its extra elements skipped.
            var _length = reader.ReadArrayHeader();
            var userId = 0;
            string nickName = null;
            string headIcon = null;
            string headFrame = null;
            var sex = default(global::Models.Sex);
            var identity = default(global::Models.FamilyIdentity);
            for (var i = 0; i < _length; i++)
            {
                switch (i)
                {
                case 0:
                    userId = reader.ReadInt32();
                    break;
                case 1:
                    nickName = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                    break;
                case 2:
                    headIcon = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                    break;
                case 3:
                    headFrame = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                    break;
                case 4:
                    sex = resolver.GetFormatterWithVerify<global::Models.Sex>().Deserialize(ref reader, options);
                    break;
                case 5:
                    identity = resolver.GetFormatterWithVerify<global::Models.FamilyIdentity>().Deserialize(ref reader, options);
                    break;
                default:
                    // Elements past index 5 are consumed without being stored, so the reader ends
                    // up positioned on whatever follows this array.
                    reader.Skip();
                    break;
                }
            }
            
            return new global::Models.ChatContact
            {
                UserId = userId,
                NickName = nickName,
                HeadIcon = headIcon,
                HeadFrame = headFrame,
                Sex = sex,
                Identity = identity,
            };
        }
    }
}
