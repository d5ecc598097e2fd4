/*
 * Encodes a reply holding an int error code, a list of 64-bit destroyed cell ids and the 64-bit
 * target cell id as a three-element MessagePack array, and decodes it by position into a new
 * message.
 */
using System;
using System.Buffers;
using MessagePack;
using MessagePack.Formatters;

namespace AppCore.Formatters.Models.Msgs
{

    public sealed class PVEUseBombRspMsgFormatter : IMessagePackFormatter<global::Models.Msgs.PVEUseBombRspMsg>
    {

        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.PVEUseBombRspMsg value, MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            writer.WriteArrayHeader(3);
            writer.Write(value.ErrorCode);
            // The list sits between the two integers and goes through the resolver's List<long>
            // formatter. A null list is written as nil, so TargetCellId still lands at index 2.
            formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<long>>().Serialize(ref writer, value.DestroyedCellsId, options);
            writer.Write(value.TargetCellId);
        }

        public global::Models.Msgs.PVEUseBombRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(int);
            // DestroyedCellsId is null when the array holds only the error code or when the list
            // was sent as nil. With a length of 2 the list is read but TargetCellId stays 0.
            var __DestroyedCellsId__ = default(global::System.Collections.Generic.List<long>);
            var __TargetCellId__ = default(long);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        __DestroyedCellsId__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<long>>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        __TargetCellId__ = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }
            }

            var ____result = new global::Models.Msgs.PVEUseBombRspMsg();
            ____result.ErrorCode = __ErrorCode__;
            ____result.DestroyedCellsId = __DestroyedCellsId__;
            ____result.TargetCellId = __TargetCellId__;
            return ____result;
        }
    }

}
