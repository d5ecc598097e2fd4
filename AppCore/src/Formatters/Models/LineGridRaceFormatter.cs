/*
 * Converts LineGridRace to and from an eight-element MessagePack array holding DefineName, UserId,
 * NickName, HeadIcon, HeadFrame, Sex, Fashion and Duration, in that order. Five members are
 * strings and Sex is an enum, and these go through formatters from options.Resolver. UserId and
 * Duration are written directly as integers. A null race writes nil, and nil reads back as null.
 */
using Models;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models
{
    public sealed class LineGridRaceFormatter : IMessagePackFormatter<global::Models.LineGridRace>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.LineGridRace value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var formatterResolver = options.Resolver;
            // The header count must match the eight writes below and the case numbers in
            // Deserialize. Reordering writes here without changing Deserialize would, for example,
            // put NickName into HeadIcon.
            writer.WriteArrayHeader(8);
            // Strings go through the resolver's string formatter, so a null DefineName is written
            // as nil and comes back as null rather than as an empty string.
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DefineName, options);
            writer.Write(value.UserId);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.NickName, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.HeadIcon, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.HeadFrame, options);
            formatterResolver.GetFormatterWithVerify<global::Models.Sex>().Serialize(ref writer, value.Sex, options);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Fashion, options);
            // Duration at index 7 is the last element, so it is the first member left at its
            // default when shorter data is read.
            writer.Write(value.Duration);
        }

        public global::Models.LineGridRace Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            var formatterResolver = options.Resolver;
            // The loop follows the length in the data. For example, a 5-element array fills
            // DefineName through HeadFrame and leaves Sex at its default, Fashion null and
            // Duration at 0.
            var length = reader.ReadArrayHeader();
            var __DefineName__ = default(string);
            var __UserId__ = default(int);
            var __NickName__ = default(string);
            var __HeadIcon__ = default(string);
            var __HeadFrame__ = default(string);
            var __Sex__ = default(global::Models.Sex);
            var __Fashion__ = default(string);
            var __Duration__ = default(int);

            for (int i = 0; i < length; i++)
            {
                var key = i;
                switch (key)
                {
                    case 0:
                        __DefineName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 1:
                        __UserId__ = reader.ReadInt32();
                        break;
                    case 2:
                        __NickName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 3:
                        __HeadIcon__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 4:
                        __HeadFrame__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 5:
                        __Sex__ = formatterResolver.GetFormatterWithVerify<global::Models.Sex>().Deserialize(ref reader, options);
                        break;
                    case 6:
                        __Fashion__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 7:
                        __Duration__ = reader.ReadInt32();
                        break;
                    // Extra elements past index 7 are consumed whole by Skip, so data carrying
                    // more members can still be read.
                    default:
                        reader.Skip();
                        break;
                }
            }

            // The object is filled only after the loop has completed.
            var ____result = new global::Models.LineGridRace();
            ____result.DefineName = __DefineName__;
            ____result.UserId = __UserId__;
            ____result.NickName = __NickName__;
            ____result.HeadIcon = __HeadIcon__;
            ____result.HeadFrame = __HeadFrame__;
            ____result.Sex = __Sex__;
            ____result.Fashion = __Fashion__;
            ____result.Duration = __Duration__;
            return ____result;
        }
    }

}
