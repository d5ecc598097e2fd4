/*
 * Converts a NotifyConnectLineCellMsg to and from a five-element MessagePack array ordered
 * OperatorId, Union, Path, StartCellId, EndCellId. Scalars are written inline, and Path, a list of
 * LinePoint, is handed to the resolver's list formatter. Deserialize maps each index back to the
 * same property, so inserting or reordering a field shifts every later one on the wire.
 */
namespace AppCore.Formatters.Models.Msgs
{
    using System;
    using MessagePack;
    using MessagePack.Formatters;
    using System.Collections.Generic;

    public sealed class NotifyConnectLineCellMsgFormatter : IMessagePackFormatter<global::Models.Msgs.NotifyConnectLineCellMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.NotifyConnectLineCellMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver resolver = options.Resolver;
            // Five matches the five values written below, and readers rely on this count to know
            // where the message ends.
            writer.WriteArrayHeader(5);
            writer.Write(value.OperatorId);
            writer.Write(value.Union);
            resolver.GetFormatterWithVerify<List<global::Models.LinePoint>>().Serialize(ref writer, value.Path, options);
            writer.Write(value.StartCellId);
            writer.Write(value.EndCellId);
        }

        public global::Models.Msgs.NotifyConnectLineCellMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            // Nil input throws InvalidOperationException.
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            IFormatterResolver resolver = options.Resolver;
            int length = reader.ReadArrayHeader();
            int ____OperatorId = default(int);
            int ____Union = default(int);
            List<global::Models.LinePoint> ____Path = null;
            long ____StartCellId = default(long);
            long ____EndCellId = default(long);
            // A missing trailing element keeps its default: a three-element array still reads Path
            // but leaves StartCellId and EndCellId at 0.
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // OperatorId and Union are ints, so ReadInt32 throws OverflowException on
                        // a stored value beyond the int range.
                        ____OperatorId = reader.ReadInt32();
                        break;
                    case 1:
                        ____Union = reader.ReadInt32();
                        break;
                    case 2:
                        ____Path = resolver.GetFormatterWithVerify<List<global::Models.LinePoint>>().Deserialize(ref reader, options);
                        break;
                    case 3:
                        ____StartCellId = reader.ReadInt64();
                        break;
                    case 4:
                        ____EndCellId = reader.ReadInt64();
                        break;
                    default:
                        reader.Skip();
                        break;
                }

            }

            var ____result = new global::Models.Msgs.NotifyConnectLineCellMsg();
            ____result.OperatorId = ____OperatorId;
            ____result.Union = ____Union;
            ____result.Path = ____Path;
            ____result.StartCellId = ____StartCellId;
            ____result.EndCellId = ____EndCellId;
            return ____result;
        }
    }
}
