/*
 * Carries a ClientSyncUpdateMsg as the four-slot array [SyncId, PropertyName, Value, Index]. Value
 * is typed as object and is handed to whatever formatter the options' resolver supplies for
 * object, so the runtime type read back depends on that formatter and not only on what was
 * written. Index is written after Value and read as a 32-bit int.
 */
using MessagePack;
using MessagePack.Formatters;
using System;
using Models.Msgs;
using Models;
using Network;

namespace AppCore.Formatters.Models.Msgs
{
	public sealed class ClientSyncUpdateMsgFormatter : IMessagePackFormatter<ClientSyncUpdateMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ClientSyncUpdateMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver resolver = options.Resolver;
            writer.WriteArrayHeader(4);
            writer.Write(value.SyncId);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.PropertyName, options);
            // GetFormatterWithVerify throws if the resolver has no formatter for object, before
            // anything is written for this slot.
            resolver.GetFormatterWithVerify<object>().Serialize(ref writer, value.Value, options);
            writer.Write(value.Index);
        }
        public ClientSyncUpdateMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            IFormatterResolver resolver = options.Resolver;
            int num = reader.ReadArrayHeader();
            long syncId = 0;
            string propertyName = null;
            // Value starts null and Index 0, so a two-slot array yields a message with no value
            // and index 0.
            object value = null;
            int index = 0;
            for (int i = 0; i < num; i++)
            {
                int num2 = i;
                switch (num2)
                {
                    case 0:
                        syncId = reader.ReadInt64();
                        break;
                    case 1:
                        propertyName = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        // The object formatter consumes the whole value, however nested, so slot 3
                        // is read starting right after it.
                        value = resolver.GetFormatterWithVerify<object>().Deserialize(ref reader, options);
                        break;
                    case 3:
                        index = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            return new ClientSyncUpdateMsg { SyncId = syncId, PropertyName = propertyName, Value = value, Index = index };
        }
    }
}
