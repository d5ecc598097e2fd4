/*
 * Converts FamilySearchResult objects to and from a 7-element MessagePack array whose positions
 * stand for the properties. The ids, counts and timestamp are written as plain integers, and the
 * two strings go through the resolver's string formatter. Deserialize reads by position, so the
 * order of writes in Serialize and the case numbers in Deserialize form one contract. Nil on the
 * wire stands for a null object on both sides.
 */
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class FamilySearchResultFormatter : IMessagePackFormatter<global::Models.FamilySearchResult>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.FamilySearchResult value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var formatterResolver = options.Resolver;
            // Seven values follow. Changing the count without changing the writes produces an
            // array that readers will misalign on.
            writer.WriteArrayHeader(7);
            writer.Write(value.FamilyId);
            // The string formatter writes nil for a null Name, so Deserialize returns null rather
            // than an empty string.
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Name, options);
            writer.Write(value.OwnerId);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.OwnerNickName, options);
            writer.Write(value.Vitality);
            writer.Write(value.MemberCount);
            writer.Write(value.VipExpiredTimestamp);
        }

        public global::Models.FamilySearchResult Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            var formatterResolver = options.Resolver;
            // Missing trailing positions keep their defaults. A 5-element array, for example,
            // yields MemberCount 0 and VipExpiredTimestamp 0.
            var length = reader.ReadArrayHeader();
            var __FamilyId__ = default(long);
            var __Name__ = default(string);
            var __OwnerId__ = default(int);
            var __OwnerNickName__ = default(string);
            var __Vitality__ = default(int);
            var __MemberCount__ = default(int);
            var __VipExpiredTimestamp__ = default(long);

            for (int i = 0; i < length; i++)
            {
                var key = i;
                switch (key)
                {
                    case 0:
                        __FamilyId__ = reader.ReadInt64();
                        break;
                    case 1:
                        __Name__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        __OwnerId__ = reader.ReadInt32();
                        break;
                    case 3:
                        __OwnerNickName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 4:
                        __Vitality__ = reader.ReadInt32();
                        break;
                    case 5:
                        __MemberCount__ = reader.ReadInt32();
                        break;
                    case 6:
                        __VipExpiredTimestamp__ = reader.ReadInt64();
                        break;
                    // Positions from 7 upward are consumed whole and ignored.
                    default:
                        reader.Skip();
                        break;
                }
            }

            // All seven properties are set from the locals, whether or not their elements were
            // present.
            var ____result = new global::Models.FamilySearchResult();
            ____result.FamilyId = __FamilyId__;
            ____result.Name = __Name__;
            ____result.OwnerId = __OwnerId__;
            ____result.OwnerNickName = __OwnerNickName__;
            ____result.Vitality = __Vitality__;
            ____result.MemberCount = __MemberCount__;
            ____result.VipExpiredTimestamp = __VipExpiredTimestamp__;
            return ____result;
        }
    }
}
