/*
 * Encodes a request naming one target cell by a 64-bit id as a one-element MessagePack array and
 * decodes it by position into a new message.
 */
using System;
using System.Buffers;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models.Msgs
{

    public sealed class PVEUseBombReqMsgFormatter : IMessagePackFormatter<global::Models.Msgs.PVEUseBombReqMsg>
    {

        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.PVEUseBombReqMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // The header of 1 must match the single write below.
            writer.WriteArrayHeader(1);
            writer.Write(value.TargetCellId);
        }

        public global::Models.Msgs.PVEUseBombReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // An empty array yields a TargetCellId of 0, which cannot be told apart from a sender
            // that named cell 0.
            var __TargetCellId__ = default(long);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __TargetCellId__ = reader.ReadInt64();
                        break;
                    default:
                        // Any elements after the first are skipped whole, so a longer array from a
                        // writer with more fields still decodes.
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.PVEUseBombReqMsg();
            ____result.TargetCellId = __TargetCellId__;
            return ____result;
        }
    }

}
