/*
 * Encodes a TakeDefaultRoleRspMsg as a one-slot array carrying ErrorCode and decodes it by slot
 * index, using a switch where the other single-field responses use an if.
 */
using MessagePack;
using MessagePack.Formatters;
using System;
using Models.Msgs;
using Models;
using Network;

namespace AppCore.Formatters.Models.Msgs
{
	public sealed class TakeDefaultRoleRspMsgFormatter : IMessagePackFormatter<TakeDefaultRoleRspMsg>
    {
        public void Serialize(ref MessagePackWriter writer, TakeDefaultRoleRspMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver formatterResolver = options.Resolver;
            // The array wrapper is part of the format: Deserialize reads an array header first and
            // does not accept a bare integer.
            writer.WriteArrayHeader(1);
            writer.Write(value.ErrorCode);
        }
        public TakeDefaultRoleRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            IFormatterResolver formatterResolver = options.Resolver;
            int num = reader.ReadArrayHeader();
            int errorCode = 0;
            for (int i = 0; i < num; i++)
            {
                int num2 = i;
                switch (num2)
                {
                    // Only slot 0 is read; a missing slot leaves ErrorCode at 0, and extra slots
                    // are skipped.
                    case 0:
                        errorCode = reader.ReadInt32();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }
            return new TakeDefaultRoleRspMsg { ErrorCode = errorCode };
        }
    }
}
