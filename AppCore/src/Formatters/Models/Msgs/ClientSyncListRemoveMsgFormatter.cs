/*
 * Serializes a ClientSyncListRemoveMsg as the array [SyncId, PropertyName, ItemSyncId] and reads
 * it back by position. Both identifiers are 64-bit and written straight to the writer, while
 * PropertyName uses the resolver's string formatter.
 */
using MessagePack;
using MessagePack.Formatters;
using System;
using Models.Msgs;
using Models;
using Network;

namespace AppCore.Formatters.Models.Msgs
{
	public sealed class ClientSyncListRemoveMsgFormatter : IMessagePackFormatter<ClientSyncListRemoveMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ClientSyncListRemoveMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver resolver = options.Resolver;
            writer.WriteArrayHeader(3);
            writer.Write(value.SyncId);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.PropertyName, options);
            // ItemSyncId occupies the last slot, where ClientSyncListAddMsg carries its object
            // bytes.
            writer.Write(value.ItemSyncId);
        }
        public ClientSyncListRemoveMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Only a nil is rejected; any array length, including zero, is accepted, and missing
            // slots keep their defaults.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            IFormatterResolver resolver = options.Resolver;
            int num = reader.ReadArrayHeader();
            long syncId = 0;
            string propertyName = null;
            long itemSyncId = 0;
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
                        // Slot 2 is taken as the 64-bit item id, matching the long written by
                        // Serialize; any further slots fall to the default branch and are skipped.
                        itemSyncId = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            return new ClientSyncListRemoveMsg { SyncId = syncId, PropertyName = propertyName, ItemSyncId = itemSyncId };
        }
    }
}
