/*
 * Converts MissionRecord objects to and from a six-element MessagePack array: SyncId, UserId,
 * DefineName, State, Progress and FinishTimes. The integers go directly through the writer and
 * reader, while the string and the MissionState enum use formatters from the options' resolver.
 * Both methods depend on the same positional order, because Deserialize assigns each element by
 * its index alone.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;

namespace AppCore.Formatters.Models
{
    /// <summary>
    /// Serializer for Models.MissionRecord.
    /// </summary>
    public sealed class MissionRecordFormatter : IMessagePackFormatter<MissionRecord>
    {
        public void Serialize(
            ref MessagePackWriter writer,
            MissionRecord value,
            MessagePackSerializerOptions options
        )
        {
            // A null record is written as nil, and Deserialize returns null when it sees nil.
            if (value is null)
            {
                writer.WriteNil();
                return;
            }

            IFormatterResolver formatterResolver = options.Resolver;
            // The header count must match the six writes below.
            writer.WriteArrayHeader(6);
            writer.Write(value.SyncId);
            writer.Write(value.UserId);
            formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DefineName, options);
            // How State is encoded depends on the resolver's MissionState formatter, so reading it
            // back needs a resolver that supplies the same formatter.
            formatterResolver.GetFormatterWithVerify<global::Models.MissionState>().Serialize(ref writer, value.State, options);
            writer.Write(value.Progress);
            writer.Write(value.FinishTimes);
        }

        public MissionRecord Deserialize(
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
            string defineNameValue = default(string);
            global::Models.MissionState stateValue = default(global::Models.MissionState);
            int progressValue = default(int);
            int finishTimesValue = default(int);
            // A four-element array fills SyncId through State and leaves Progress and FinishTimes
            // at 0. If the array stops before index 3, State keeps the enum's zero value.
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
                        defineNameValue = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        continue;
                    case 3:
                        stateValue = formatterResolver.GetFormatterWithVerify<global::Models.MissionState>().Deserialize(ref reader, options);
                        continue;
                    case 4:
                        progressValue = reader.ReadInt32();
                        continue;
                    case 5:
                        finishTimesValue = reader.ReadInt32();
                        continue;
                    default:
                        // Extra elements are skipped so that the reader moves past the whole
                        // array.
                        reader.Skip();
                        continue;
                }
            }

            // Properties are assigned only after every element has been read, and fields with no
            // element keep their defaults.
            var ____result = new global::Models.MissionRecord();
            ____result.SyncId = syncIdValue;
            ____result.UserId = userIdValue;
            ____result.DefineName = defineNameValue;
            ____result.State = stateValue;
            ____result.Progress = progressValue;
            ____result.FinishTimes = finishTimesValue;
            return ____result;
        }
    }
}
