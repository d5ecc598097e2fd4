/*
 * Encodes a ClientSyncLongKeyDictionaryRemoveMsg as a four-slot MessagePack array [SyncId,
 * PropertyName, Key, ItemSyncId] and decodes it by slot index. Three of the four values are 64-bit
 * integers written directly, so PropertyName is the only slot that goes through the options'
 * resolver.
 */
using MessagePack;
using MessagePack.Formatters;
using System;
using Models.Msgs;
using Models;
using Network;

namespace AppCore.Formatters.Models.Msgs
{
	public sealed class ClientSyncLongKeyDictionaryRemoveMsgFormatter : IMessagePackFormatter<ClientSyncLongKeyDictionaryRemoveMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ClientSyncLongKeyDictionaryRemoveMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver resolver = options.Resolver;
            writer.WriteArrayHeader(4);
            writer.Write(value.SyncId);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.PropertyName, options);
            writer.Write(value.Key);
            // Key and ItemSyncId are adjacent untagged longs, so swapping these two writes would
            // go unnoticed by Deserialize and invert their meaning.
            writer.Write(value.ItemSyncId);
        }
        public ClientSyncLongKeyDictionaryRemoveMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Throwing on nil means callers get an exception rather than a null message.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            IFormatterResolver resolver = options.Resolver;
            int num = reader.ReadArrayHeader();
            long syncId = 0;
            string propertyName = null;
            long key = 0;
            long itemSyncId = 0;
            // Each iteration consumes exactly one value, known slots through a typed read and
            // unknown ones through Skip, which keeps the reader aligned for the next slot.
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
                        key = reader.ReadInt64();
                        break;
                    case 3:
                        itemSyncId = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            return new ClientSyncLongKeyDictionaryRemoveMsg { SyncId = syncId, PropertyName = propertyName, Key = key, ItemSyncId = itemSyncId };
        }
    }
}
