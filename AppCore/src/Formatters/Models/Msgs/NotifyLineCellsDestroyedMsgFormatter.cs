/*
 * Converts a NotifyLineCellsDestroyedMsg to and from a three-element MessagePack array ordered
 * Union, CellsId, Reason. Union is a plain int, CellsId is a list of 64-bit cell ids, and Reason
 * is the nested DestroyedReason type; the last two are delegated to formatters from the options'
 * resolver. Deserialize assigns each index to the same property Serialize wrote there.
 */
namespace AppCore.Formatters.Models.Msgs
{
    using System;
    using MessagePack;
    using MessagePack.Formatters;
    using System.Collections.Generic;

    public sealed class NotifyLineCellsDestroyedMsgFormatter : IMessagePackFormatter<global::Models.Msgs.NotifyLineCellsDestroyedMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.NotifyLineCellsDestroyedMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver resolver = options.Resolver;
            writer.WriteArrayHeader(3);
            writer.Write(value.Union);
            resolver.GetFormatterWithVerify<List<long>>().Serialize(ref writer, value.CellsId, options);
            // Reason goes through the resolver, so the encoding of DestroyedReason is set by
            // whichever formatter the resolver returns for it, and both ends must agree on it.
            resolver.GetFormatterWithVerify<global::Models.Msgs.NotifyLineCellsDestroyedMsg.DestroyedReason>().Serialize(ref writer, value.Reason, options);
        }

        public global::Models.Msgs.NotifyLineCellsDestroyedMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            IFormatterResolver resolver = options.Resolver;
            int length = reader.ReadArrayHeader();
            int ____Union = default(int);
            List<long> ____CellsId = null;
            // With a two-element array Reason keeps default(DestroyedReason), and with one element
            // CellsId is null too.
            global::Models.Msgs.NotifyLineCellsDestroyedMsg.DestroyedReason ____Reason = default(global::Models.Msgs.NotifyLineCellsDestroyedMsg.DestroyedReason);
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        // ReadInt32 throws OverflowException if Union was stored as a value
                        // outside the int range.
                        ____Union = reader.ReadInt32();
                        break;
                    case 1:
                        ____CellsId = resolver.GetFormatterWithVerify<List<long>>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        ____Reason = resolver.GetFormatterWithVerify<global::Models.Msgs.NotifyLineCellsDestroyedMsg.DestroyedReason>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }

            }

            var ____result = new global::Models.Msgs.NotifyLineCellsDestroyedMsg();
            ____result.Union = ____Union;
            ____result.CellsId = ____CellsId;
            ____result.Reason = ____Reason;
            return ____result;
        }
    }
}
