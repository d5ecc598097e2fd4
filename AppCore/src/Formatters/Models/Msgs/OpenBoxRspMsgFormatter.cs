/*
 * Converts an OpenBoxRspMsg to and from a four-element MessagePack array: int ErrorCode, long
 * BoxId, string BoxAwardDefineName and List<string> FragmentDefineNames, in that order. The two
 * integers are written directly on the writer. The string and the list go through formatters
 * fetched from the options' resolver. Deserialize reads the array by index into locals and creates
 * the message only after the loop.
 */
using MessagePack;
using MessagePack.Formatters;
using System;
using System.Collections.Generic;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class OpenBoxRspMsgFormatter : IMessagePackFormatter<OpenBoxRspMsg>
    {

        public void Serialize(ref MessagePackWriter writer, OpenBoxRspMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver formatterResolver = options.Resolver;
            
            // The count of four must match the four values written below. A mismatch would
            // misalign every value read after this message.
            writer.WriteArrayHeader(4);
            writer.Write(value.ErrorCode);
            writer.Write(value.BoxId);
            formatterResolver.GetFormatterWithVerify<System.String>().Serialize(ref writer, value.BoxAwardDefineName, options);
            formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<System.String>>().Serialize(ref writer, value.FragmentDefineNames, options);
        }

        public OpenBoxRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            IFormatterResolver formatterResolver = options.Resolver;
            
            int num = reader.ReadArrayHeader();
            int errorCode = 0;
            long boxId = 0;
            // The string and the list start as null. A shorter array such as [0, 7] therefore
            // gives ErrorCode 0, BoxId 7 and both names null.
            string boxAwardDefineName = default;
            List<System.String> fragmentDefineNames = default;
            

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
					case 2:
						boxAwardDefineName = formatterResolver.GetFormatterWithVerify<System.String>().Deserialize(ref reader, options);
						break;
					// FragmentDefineNames is read as a whole list in one call to the list
					// formatter.
					case 3:
						fragmentDefineNames = formatterResolver.GetFormatterWithVerify<System.Collections.Generic.List<System.String>>().Deserialize(ref reader, options);
						break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var result = new global::Models.Msgs.OpenBoxRspMsg();
            result.ErrorCode = errorCode;
            result.BoxId = boxId;
            result.BoxAwardDefineName = boxAwardDefineName;
            result.FragmentDefineNames = fragmentDefineNames;
            return result;
        }

    }
}
