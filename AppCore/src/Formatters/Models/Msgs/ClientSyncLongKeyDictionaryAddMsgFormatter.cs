/*
 * Converts a ClientSyncLongKeyDictionaryAddMsg to and from the positional array [SyncId,
 * PropertyName, Key, ObjectBytes]. The layout matches the int-key add message slot for slot; only
 * Key differs, being written and read as a 64-bit integer. Deserialize fills locals in a loop
 * keyed on the slot index and builds the message once the loop ends.
 */
using MessagePack;
using MessagePack.Formatters;
using System;
using Models.Msgs;
using Models;
using Network;

namespace AppCore.Formatters.Models.Msgs
{
	public sealed class ClientSyncLongKeyDictionaryAddMsgFormatter : IMessagePackFormatter<ClientSyncLongKeyDictionaryAddMsg>
    {
        public void Serialize(ref MessagePackWriter writer, ClientSyncLongKeyDictionaryAddMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver resolver = options.Resolver;
            writer.WriteArrayHeader(4);
            writer.Write(value.SyncId);
            resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.PropertyName, options);
            // Key is a long here, but MessagePack stores small values compactly, so a key of 5
            // takes one byte on the wire, just as an int would.
            writer.Write(value.Key);
            resolver.GetFormatterWithVerify<byte[]>().Serialize(ref writer, value.ObjectBytes, options);
        }
        public ClientSyncLongKeyDictionaryAddMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            IFormatterResolver resolver = options.Resolver;
            // A nil throws before this point; an array longer than four slots has its extra values
            // skipped.
            int num = reader.ReadArrayHeader();
            long syncId = 0;
            string propertyName = null;
            long key = 0;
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
                        // ReadInt64 accepts any stored integer that fits in a long, whatever width
                        // it was written with.
                        key = reader.ReadInt64();
                        break;
                    case 3:
                        objectBytes = resolver.GetFormatterWithVerify<byte[]>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            return new ClientSyncLongKeyDictionaryAddMsg { SyncId = syncId, PropertyName = propertyName, Key = key, ObjectBytes = objectBytes };
        }
    }
}
