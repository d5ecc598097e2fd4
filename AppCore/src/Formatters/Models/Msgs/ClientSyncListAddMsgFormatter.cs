/*
 * Maps a ClientSyncListAddMsg onto a three-slot MessagePack array: SyncId, PropertyName, then
 * ObjectBytes. Unlike the dictionary add messages there is no key slot, so the payload bytes sit
 * at index 2. Deserialize walks the array by index and builds the message only after the loop,
 * from locals that start at 0 or null.
 */
using MessagePack;
using MessagePack.Formatters;
using System;
using Models.Msgs;
using Models;
using Network;

namespace AppCore.Formatters.Models.Msgs
{
	public sealed class ClientSyncListAddMsgFormatter : IMessagePackFormatter<ClientSyncListAddMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ClientSyncListAddMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver resolver = options.Resolver;
            writer.WriteArrayHeader(3);
            writer.Write(value.SyncId);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.PropertyName, options);
            // The bytes go through the resolver's byte-array formatter, so a null ObjectBytes is
            // written as nil and read back as null.
            resolver.GetFormatterWithVerify<byte[]>().Serialize(ref writer, value.ObjectBytes, options);
        }
        public ClientSyncListAddMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            IFormatterResolver resolver = options.Resolver;
            int num = reader.ReadArrayHeader();
            long syncId = 0;
            string propertyName = null;
            byte[] objectBytes = null;
            // If the array holds fewer than three slots the loop stops early; an empty array
            // yields SyncId 0 with a null name and null bytes.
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
                        objectBytes = resolver.GetFormatterWithVerify<byte[]>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            return new ClientSyncListAddMsg { SyncId = syncId, PropertyName = propertyName, ObjectBytes = objectBytes };
        }
    }
}
