/*
 * Encodes a ClientSyncIntKeyDictionaryRemoveMsg as a positional four-slot array of SyncId,
 * PropertyName, Key and ItemSyncId, and decodes it slot by slot. Only PropertyName needs the
 * resolver. The two longs and the int key are written as plain MessagePack integers, which take
 * the shortest encoding that fits the value.
 */
using MessagePack;
using MessagePack.Formatters;
using System;
using Models.Msgs;
using Models;
using Network;

namespace AppCore.Formatters.Models.Msgs
{
	public sealed class ClientSyncIntKeyDictionaryRemoveMsgFormatter : IMessagePackFormatter<ClientSyncIntKeyDictionaryRemoveMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ClientSyncIntKeyDictionaryRemoveMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver resolver = options.Resolver;
            writer.WriteArrayHeader(4);
            writer.Write(value.SyncId);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.PropertyName, options);
            writer.Write(value.Key);
            writer.Write(value.ItemSyncId);
        }
        public ClientSyncIntKeyDictionaryRemoveMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil where the array should be raises InvalidOperationException, so this formatter
            // never returns a null message.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            IFormatterResolver resolver = options.Resolver;
            int num = reader.ReadArrayHeader();
            long syncId = 0;
            string propertyName = null;
            int key = 0;
            long itemSyncId = 0;
            // The slot index alone decides the field: slot 3 fills ItemSyncId, and anything beyond
            // slot 3 is skipped, so an array with extra trailing values still decodes.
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
                        // Key is 32-bit here, unlike SyncId and ItemSyncId, which are read as
                        // long.
                        key = reader.ReadInt32();
                        break;
                    case 3:
                        itemSyncId = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            return new ClientSyncIntKeyDictionaryRemoveMsg { SyncId = syncId, PropertyName = propertyName, Key = key, ItemSyncId = itemSyncId };
        }
    }
}
