/*
 * Converts AchievementRecord objects to and from a MessagePack array of six elements, matched by
 * position. Serialize writes the fields in a fixed order. It passes the string and
 * AchievementState slots to formatters taken from the options' resolver. Deserialize reads the
 * elements back by the same index order, so the two methods must stay in step.
 */
using System;
using MessagePack;
using MessagePack.Formatters;
using Models;

namespace AppCore.Formatters.Models
{
    public sealed class AchievementRecordFormatter : IMessagePackFormatter<AchievementRecord>
    {
        public void Serialize(ref MessagePackWriter writer, AchievementRecord value, MessagePackSerializerOptions options)
        {
            if (value == null)
            {
                writer.WriteNil();
                return;
            }

            IFormatterResolver formatterResolver = options.Resolver;
            // The count of 6 must match the number of values written below. If it does not, a
            // reader takes the next value in the stream as part of this record, and everything
            // after it is misaligned.
            writer.WriteArrayHeader(6);
            writer.Write(value.SyncId);
            writer.Write(value.UserId);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DefineName, options);
            formatterResolver.GetFormatterWithVerify<AchievementState>().Serialize(ref writer, value.State, options);
            writer.Write(value.Progress);
            writer.Write(value.FinishedTimestamp);
        }

        public AchievementRecord Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil()) return null;

            IFormatterResolver formatterResolver = options.Resolver;
            int num = reader.ReadArrayHeader();
            long syncId = 0L;
            int userId = 0;
            string defineName = null;
            AchievementState state = (AchievementState)0;
            int progress = 0;
            long finishedTimestamp = 0L;
            // Each index is read by position. A shorter array leaves the later fields at their
            // defaults: four elements give Progress 0 and FinishedTimestamp 0. A longer array has
            // its extra elements skipped.
            for (int i = 0; i < num; i++)
            {
                switch (i)
                {
                    case 0: syncId = reader.ReadInt64(); break;
                    case 1: userId = reader.ReadInt32(); break;
                    case 2: defineName = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options); break;
                    case 3: state = formatterResolver.GetFormatterWithVerify<AchievementState>().Deserialize(ref reader, options); break;
                    case 4: progress = reader.ReadInt32(); break;
                    case 5: finishedTimestamp = reader.ReadInt64(); break;
                    default: reader.Skip(); break;
                }
            }
            return new AchievementRecord { SyncId = syncId, UserId = userId, DefineName = defineName, State = state, Progress = progress, FinishedTimestamp = finishedTimestamp };
        }
    }
}
