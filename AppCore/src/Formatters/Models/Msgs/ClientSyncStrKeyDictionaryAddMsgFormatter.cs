/*
 * Serializes a ClientSyncStrKeyDictionaryAddMsg as [SyncId, PropertyName, Key, ObjectBytes] and
 * reads it back by position. Here Key is a string, so three of the four slots are handled by
 * resolver formatters and only SyncId is written directly. PropertyName and Key are both strings
 * in adjacent slots, so their relative order is the only thing that tells them apart.
 */
using MessagePack;
using MessagePack.Formatters;
using System;
using Models.Msgs;
using Models;
using Network;

namespace AppCore.Formatters.Models.Msgs
{
	public sealed class ClientSyncStrKeyDictionaryAddMsgFormatter : IMessagePackFormatter<ClientSyncStrKeyDictionaryAddMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ClientSyncStrKeyDictionaryAddMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver resolver = options.Resolver;
            writer.WriteArrayHeader(4);
            writer.Write(value.SyncId);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.PropertyName, options);
            // The same string formatter is fetched again for Key; a null Key is written as nil and
            // comes back as null.
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Key, options);
            resolver.GetFormatterWithVerify<byte[]>().Serialize(ref writer, value.ObjectBytes, options);
        }
        public ClientSyncStrKeyDictionaryAddMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            IFormatterResolver resolver = options.Resolver;
            // ReadArrayHeader returns the slot count; for a three-slot array ObjectBytes stays
            // null while the other fields are filled.
            int num = reader.ReadArrayHeader();
            long syncId = 0;
            string propertyName = null;
            string key = null;
            byte[] objectBytes = null;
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
                        objectBytes = resolver.GetFormatterWithVerify<byte[]>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Skipping unknown slots leaves the reader positioned after the whole
                        // message for whatever is read next.
                        reader.Skip();
                        break;
                }
            }
            return new ClientSyncStrKeyDictionaryAddMsg { SyncId = syncId, PropertyName = propertyName, Key = key, ObjectBytes = objectBytes };
        }
    }
}
