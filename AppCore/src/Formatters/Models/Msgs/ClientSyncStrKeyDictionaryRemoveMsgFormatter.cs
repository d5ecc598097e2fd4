/*
 * Converts a ClientSyncStrKeyDictionaryRemoveMsg to and from the array [SyncId, PropertyName, Key,
 * ItemSyncId]. It is the string-keyed counterpart of the other dictionary remove messages: the two
 * text slots go through the resolver's string formatter and the two ids are plain 64-bit integers.
 * Deserialize loops over however many slots arrive and assigns each one by index.
 */
using MessagePack;
using MessagePack.Formatters;
using System;
using Models.Msgs;
using Models;
using Network;

namespace AppCore.Formatters.Models.Msgs
{
	public sealed class ClientSyncStrKeyDictionaryRemoveMsgFormatter : IMessagePackFormatter<ClientSyncStrKeyDictionaryRemoveMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ClientSyncStrKeyDictionaryRemoveMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver resolver = options.Resolver;
            // Four slots are declared and exactly four values follow; value must not be null,
            // because its members are read without a check.
            writer.WriteArrayHeader(4);
            writer.Write(value.SyncId);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.PropertyName, options);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Key, options);
            writer.Write(value.ItemSyncId);
        }
        public ClientSyncStrKeyDictionaryRemoveMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // A nil in place of the array is treated as an error, not as an absent message.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            IFormatterResolver resolver = options.Resolver;
            int num = reader.ReadArrayHeader();
            long syncId = 0;
            string propertyName = null;
            string key = null;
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
                        key = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                        break;
                    case 3:
                        // ItemSyncId comes last, so a message with only three slots keeps it at 0.
                        itemSyncId = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            return new ClientSyncStrKeyDictionaryRemoveMsg { SyncId = syncId, PropertyName = propertyName, Key = key, ItemSyncId = itemSyncId };
        }
    }
}
