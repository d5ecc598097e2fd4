/*
 * Converts a PVPRestoreSyncDataMsg to and from a one-element MessagePack array whose only entry is
 * Data, a PVPRestoreFightSyncData encoded by the resolver's formatter for that type.
 */
namespace AppCore.Formatters.Models.Msgs
{
    using System;
    using MessagePack;
    using MessagePack.Formatters;

    public sealed class PVPRestoreSyncDataMsgFormatter : IMessagePackFormatter<global::Models.Msgs.PVPRestoreSyncDataMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.PVPRestoreSyncDataMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver resolver = options.Resolver;
            writer.WriteArrayHeader(1);
            // All encoding of the nested data is delegated here, so its wire layout is controlled
            // by that type's formatter rather than this one.
            resolver.GetFormatterWithVerify<global::Models.PVPRestoreFightSyncData>().Serialize(ref writer, value.Data, options);
        }

        public global::Models.Msgs.PVPRestoreSyncDataMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil message is rejected with InvalidOperationException, whereas a nil at index 0
            // is left to the nested formatter.
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            IFormatterResolver resolver = options.Resolver;
            int length = reader.ReadArrayHeader();
            // Data stays null if the array is empty, and extra elements are skipped.
            global::Models.PVPRestoreFightSyncData ____result = null;
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        ____result = resolver.GetFormatterWithVerify<global::Models.PVPRestoreFightSyncData>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }

            }

            var ____result_m = new global::Models.Msgs.PVPRestoreSyncDataMsg();
            ____result_m.Data = ____result;
            return ____result_m;
        }
    }
}
