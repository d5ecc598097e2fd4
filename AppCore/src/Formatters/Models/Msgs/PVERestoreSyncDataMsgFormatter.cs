/*
 * Wraps a PVERestoreFightSyncData in a one-element MessagePack array for PVERestoreSyncDataMsg,
 * and the nested object is written and read by the formatter the options' resolver supplies for
 * that type.
 */
namespace AppCore.Formatters.Models.Msgs
{
    using System;
    using MessagePack;
    using MessagePack.Formatters;

    public sealed class PVERestoreSyncDataMsgFormatter : IMessagePackFormatter<global::Models.Msgs.PVERestoreSyncDataMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.PVERestoreSyncDataMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver resolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // GetFormatterWithVerify throws if the resolver has no formatter for
            // PVERestoreFightSyncData.
            resolver.GetFormatterWithVerify<global::Models.PVERestoreFightSyncData>().Serialize(ref writer, value.Data, options);
        }

        public global::Models.Msgs.PVERestoreSyncDataMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            IFormatterResolver resolver = options.Resolver;
            int length = reader.ReadArrayHeader();
            // Named ____result but holding Data, and it stays null when the array is empty.
            global::Models.PVERestoreFightSyncData ____result = null;
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // The nested formatter decides how its own content, including a nil, is
                        // read, and it must leave the reader just after the nested value.
                        ____result = resolver.GetFormatterWithVerify<global::Models.PVERestoreFightSyncData>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }

            }

            var ____result_m = new global::Models.Msgs.PVERestoreSyncDataMsg();
            ____result_m.Data = ____result;
            return ____result_m;
        }
    }
}
