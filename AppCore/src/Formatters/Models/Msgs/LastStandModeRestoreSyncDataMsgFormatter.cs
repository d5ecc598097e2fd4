/*
 * Wraps a LastStandModeRestoreFightSyncData in a one-element MessagePack array for
 * LastStandModeRestoreSyncDataMsg. The nested object is handed to whatever formatter the options'
 * resolver supplies for that type, and both methods keep Data at index 0.
 */
namespace AppCore.Formatters.Models.Msgs
{
    using System;
    using MessagePack;
    using MessagePack.Formatters;

    public sealed class LastStandModeRestoreSyncDataMsgFormatter : IMessagePackFormatter<global::Models.Msgs.LastStandModeRestoreSyncDataMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.LastStandModeRestoreSyncDataMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver resolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // GetFormatterWithVerify throws if the resolver has no formatter for the nested type,
            // so that type must be resolvable on both ends.
            resolver.GetFormatterWithVerify<global::Models.LastStandModeRestoreFightSyncData>().Serialize(ref writer, value.Data, options);
        }

        public global::Models.Msgs.LastStandModeRestoreSyncDataMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            IFormatterResolver resolver = options.Resolver;
            int length = reader.ReadArrayHeader();
            // This local holds the decoded Data, not the message, and it stays null when the array
            // is empty.
            global::Models.LastStandModeRestoreFightSyncData ____result = null;
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        ____result = resolver.GetFormatterWithVerify<global::Models.LastStandModeRestoreFightSyncData>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }

            }

            // The message is created only after every element has been consumed, so the reader is
            // left just past this array.
            var ____result_m = new global::Models.Msgs.LastStandModeRestoreSyncDataMsg();
            ____result_m.Data = ____result;
            return ____result_m;
        }
    }
}
