/*
 * Writes an UnlockBoxRspMsg as a two-element MessagePack array of the int ErrorCode and the long
 * BoxId, and reads it back by position.
 */
using MessagePack;
using MessagePack.Formatters;
using System;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class UnlockBoxRspMsgFormatter : IMessagePackFormatter<UnlockBoxRspMsg>
    {

        public void Serialize(ref MessagePackWriter writer, UnlockBoxRspMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver formatterResolver = options.Resolver;
            
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            // BoxId is written last, at index 1, where Deserialize reads it with ReadInt64.
            writer.Write(value.BoxId);
        }

        public UnlockBoxRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Nil input is rejected with an exception instead of being mapped to a null message.
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            IFormatterResolver formatterResolver = options.Resolver;
            
            int num = reader.ReadArrayHeader();
            int errorCode = 0;
            long boxId = 0;
            

            // A one-element array [1] yields ErrorCode 1 and BoxId 0. A longer array has its extra
            // elements skipped.
            for (int i = 0; i < num; i++)
            {
                switch (i)
                {
					case 0:
						errorCode = reader.ReadInt32();
						break;
					case 1:
						boxId = reader.ReadInt64();
						break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var result = new global::Models.Msgs.UnlockBoxRspMsg();
            result.ErrorCode = errorCode;
            result.BoxId = boxId;
            return result;
        }

    }
}
