/*
 * Converts a ClientSyncIntKeyDictionaryAddMsg to and from a four-slot MessagePack array holding
 * SyncId, PropertyName, Key and ObjectBytes in that order. Fields are matched by position, not by
 * name, so Serialize and Deserialize must keep the same order. The string and byte-array slots use
 * formatters taken from the options' resolver, while the numbers are written directly.
 */
using MessagePack;
using MessagePack.Formatters;
using System;
using Models.Msgs;
using Models;
using Network;

namespace AppCore.Formatters.Models.Msgs
{
	public sealed class ClientSyncIntKeyDictionaryAddMsgFormatter : IMessagePackFormatter<ClientSyncIntKeyDictionaryAddMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ClientSyncIntKeyDictionaryAddMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver resolver = options.Resolver;
            // The count here must match the four values written below, or a reader will misalign
            // every later value.
            writer.WriteArrayHeader(4);
            writer.Write(value.SyncId);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.PropertyName, options);
            writer.Write(value.Key);
            resolver.GetFormatterWithVerify<byte[]>().Serialize(ref writer, value.ObjectBytes, options);
        }
        public ClientSyncIntKeyDictionaryAddMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            IFormatterResolver resolver = options.Resolver;
            // A shorter array leaves the missing fields at their defaults; for a two-slot array
            // Key stays 0 and ObjectBytes null.
            int num = reader.ReadArrayHeader();
            long syncId = 0;
            string propertyName = null;
            int key = 0;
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
                        // Key is read as a 32-bit int, so a stored integer outside int range makes
                        // ReadInt32 throw.
                        key = reader.ReadInt32();
                        break;
                    case 3:
                        objectBytes = resolver.GetFormatterWithVerify<byte[]>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            return new ClientSyncIntKeyDictionaryAddMsg { SyncId = syncId, PropertyName = propertyName, Key = key, ObjectBytes = objectBytes };
        }
    }
}
