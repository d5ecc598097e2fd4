/*
 * Converts PropsSkillStatus objects to and from a six-element MessagePack array holding SyncId,
 * UserId, DefineName, FiredCount, MaxCanFireCount and RemainMilliseconds at positions 0 to 5. A
 * null object is written and read as nil. Deserialize reads by position into locals and builds the
 * object only after the whole array is read.
 */
using System;
using MessagePack;
using MessagePack.Formatters;
using Models;

namespace AppCore.Formatters.Models
{
    public sealed class PropsSkillStatusFormatter : IMessagePackFormatter<PropsSkillStatus>
    {
        public void Serialize(ref MessagePackWriter writer, PropsSkillStatus value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            var formatterResolver = options.Resolver;
            // Six must match the writes below; DefineName, at index 2, goes through the resolver's
            // string formatter.
            writer.WriteArrayHeader(6);
            writer.Write(value.SyncId);
            writer.Write(value.UserId);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DefineName, options);
            writer.Write(value.FiredCount);
            writer.Write(value.MaxCanFireCount);
            // RemainMilliseconds is an Int32 on both sides, read back with ReadInt32 at index 5.
            writer.Write(value.RemainMilliseconds);
        }

        public PropsSkillStatus Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                return null;
            }

            var formatterResolver = options.Resolver;
            // A length of 3 leaves FiredCount, MaxCanFireCount and RemainMilliseconds at 0;
            // elements past index 5 are skipped.
            var length = reader.ReadArrayHeader();
            var __SyncId__ = default(long);
            var __UserId__ = default(Int32);
            var __DefineName__ = default(String);
            var __FiredCount__ = default(Int32);
            var __MaxCanFireCount__ = default(Int32);
            var __RemainMilliseconds__ = default(Int32);
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __SyncId__ = reader.ReadInt64();
                        continue;
                    case 1:
                        __UserId__ = reader.ReadInt32();
                        continue;
                    case 2:
                        __DefineName__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 3:
                        __FiredCount__ = reader.ReadInt32();
                        continue;
                    case 4:
                        __MaxCanFireCount__ = reader.ReadInt32();
                        continue;
                    case 5:
                        __RemainMilliseconds__ = reader.ReadInt32();
                        continue;
                    default:
                        reader.Skip();
                        continue;
                }
            }

            // Assigned after the loop, so a missing index leaves its property at the type default.
            var ____result = new PropsSkillStatus();
            ____result.SyncId = __SyncId__;
            ____result.UserId = __UserId__;
            ____result.DefineName = __DefineName__;
            ____result.FiredCount = __FiredCount__;
            ____result.MaxCanFireCount = __MaxCanFireCount__;
            ____result.RemainMilliseconds = __RemainMilliseconds__;
            return ____result;
        }
    }
}
