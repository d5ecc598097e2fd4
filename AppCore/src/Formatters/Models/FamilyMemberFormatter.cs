/*
 * Converts FamilyMember objects to and from an 11-element MessagePack array, where each property
 * is identified by its position rather than a name. Serialize writes the properties in a fixed
 * order. Deserialize reads them by index into locals and then builds the object, so the write
 * order and the case numbers must stay in step. Identity, Sex and the strings go through
 * formatters taken from the resolver in the options, while the numbers and the flag are written
 * directly. A null object travels as MessagePack nil in both directions.
 */
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class FamilyMemberFormatter : IMessagePackFormatter<global::Models.FamilyMember>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.FamilyMember value, MessagePackSerializerOptions options)
        {
            // A null FamilyMember becomes a single nil, which Deserialize turns back into null
            // through TryReadNil.
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var formatterResolver = options.Resolver;
            // The header count must equal the number of values written below. Adding a property
            // means raising this count and adding a matching case in Deserialize at the same
            // position.
            writer.WriteArrayHeader(11);
            // Write picks the smallest integer encoding for the value, so a SyncId of 5 takes one
            // byte and ReadInt64 still reads it back as a long.
            writer.Write(value.SyncId);
            writer.Write(value.FamilyId);
            writer.Write(value.UserId);
            // GetFormatterWithVerify throws when the resolver has no formatter for the type, so
            // FamilyIdentity and Sex must be resolvable from these options.
            formatterResolver.GetFormatterWithVerify<global::Models.FamilyIdentity>().Serialize(ref writer, value.Identity, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.NickName, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.HeadIcon, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.HeadFrame, options);
            formatterResolver.GetFormatterWithVerify<global::Models.Sex>().Serialize(ref writer, value.Sex, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Fashion, options);
            writer.Write(value.DaysAgoLogin);
            writer.Write(value.IsOnline);
        }

        public global::Models.FamilyMember Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            var formatterResolver = options.Resolver;
            // The array length drives the loop. An array of 9 elements leaves DaysAgoLogin at 0
            // and IsOnline false, and a 13-element array has its two extra elements skipped.
            var length = reader.ReadArrayHeader();
            var __SyncId__ = default(long);
            var __FamilyId__ = default(long);
            var __UserId__ = default(int);
            var __Identity__ = default(global::Models.FamilyIdentity);
            var __NickName__ = default(string);
            var __HeadIcon__ = default(string);
            var __HeadFrame__ = default(string);
            var __Sex__ = default(global::Models.Sex);
            var __Fashion__ = default(string);
            var __DaysAgoLogin__ = default(float);
            var __IsOnline__ = default(bool);

            for (int i = 0; i < length; i++)
            {
                var key = i;
                switch (key)
                {
                    case 0:
                        __SyncId__ = reader.ReadInt64();
                        break;
                    case 1:
                        __FamilyId__ = reader.ReadInt64();
                        break;
                    case 2:
                        __UserId__ = reader.ReadInt32();
                        break;
                    case 3:
                        __Identity__ = formatterResolver.GetFormatterWithVerify<global::Models.FamilyIdentity>().Deserialize(ref reader, options);
                        break;
                    case 4:
                        __NickName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 5:
                        __HeadIcon__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 6:
                        __HeadFrame__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 7:
                        __Sex__ = formatterResolver.GetFormatterWithVerify<global::Models.Sex>().Deserialize(ref reader, options);
                        break;
                    case 8:
                        __Fashion__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 9:
                        __DaysAgoLogin__ = reader.ReadSingle();
                        break;
                    case 10:
                        __IsOnline__ = reader.ReadBoolean();
                        break;
                    // Skip consumes a whole element, including any nested array or map, so the
                    // reader stays aligned on the next position.
                    default:
                        reader.Skip();
                        break;
                }
            }

            // Every property is assigned, even when its element was absent, so a value set by the
            // FamilyMember constructor is replaced by the type's default.
            var ____result = new global::Models.FamilyMember();
            ____result.SyncId = __SyncId__;
            ____result.FamilyId = __FamilyId__;
            ____result.UserId = __UserId__;
            ____result.Identity = __Identity__;
            ____result.NickName = __NickName__;
            ____result.HeadIcon = __HeadIcon__;
            ____result.HeadFrame = __HeadFrame__;
            ____result.Sex = __Sex__;
            ____result.Fashion = __Fashion__;
            ____result.DaysAgoLogin = __DaysAgoLogin__;
            ____result.IsOnline = __IsOnline__;
            return ____result;
        }
    }
}
