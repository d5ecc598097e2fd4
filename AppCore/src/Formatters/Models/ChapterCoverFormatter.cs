/*
 * Converts ChapterCover records to and from a six-element MessagePack array holding SyncId,
 * UserId, DefineName, State, Progress and MaxProgress in that order. Serialize and Deserialize
 * share this index layout. The string and ChapterCoverState elements are processed by formatters
 * from the options' resolver.
 */
using System;
using MessagePack;
using MessagePack.Formatters;
using Models;

namespace AppCore.Formatters.Models
{
    public sealed class ChapterCoverFormatter : IMessagePackFormatter<ChapterCover>
    {
        public void Serialize(ref MessagePackWriter writer, ChapterCover value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            IFormatterResolver formatterResolver = options.Resolver;
            writer.WriteArrayHeader(6);
            writer.Write(value.SyncId);
            writer.Write(value.UserId);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DefineName, options);
            // The enum goes through the resolver rather than a direct int write, so its encoded
            // form depends on the formatter the resolver returns for ChapterCoverState.
            formatterResolver.GetFormatterWithVerify<ChapterCoverState>().Serialize(ref writer, value.State, options);
            writer.Write(value.Progress);
            writer.Write(value.MaxProgress);
        }

        public ChapterCover Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) return null;

            IFormatterResolver formatterResolver = options.Resolver;
            int num = reader.ReadArrayHeader();
            long syncId = 0L;
            int userId = 0;
            string defineName = null;
            ChapterCoverState state = (ChapterCoverState)0;
            int progress = 0;
            int maxProgress = 0;
            // Progress and MaxProgress are copied as read, and no relation between them is
            // enforced. A four-element array leaves both at 0, and elements past index 5 are
            // skipped.
            for (int i = 0; i < num; i++)
            {
                switch (i)
                {
                    case 0: syncId = reader.ReadInt64(); break;
                    case 1: userId = reader.ReadInt32(); break;
                    case 2: defineName = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options); break;
                    case 3: state = formatterResolver.GetFormatterWithVerify<ChapterCoverState>().Deserialize(ref reader, options); break;
                    case 4: progress = reader.ReadInt32(); break;
                    case 5: maxProgress = reader.ReadInt32(); break;
                    default: reader.Skip(); break;
                }
            }
            return new ChapterCover { SyncId = syncId, UserId = userId, DefineName = defineName, State = state, Progress = progress, MaxProgress = maxProgress };
        }
    }
}
