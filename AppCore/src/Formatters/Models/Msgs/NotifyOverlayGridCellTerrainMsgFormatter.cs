/*
 * Converts a NotifyOverlayGridCellTerrainMsg to and from a three-element MessagePack array of
 * LineGridId, Points and Terrain in that order. The id is written inline, and the LinePoint list
 * and the Terrain value are delegated to formatters the options' resolver returns, with
 * GetFormatterWithVerify throwing if either is missing. The layout matches
 * NotifyBackoutGridCellTerrainMsg, but each message type is converted by its own formatter.
 */
namespace AppCore.Formatters.Models.Msgs
{
    using System;
    using MessagePack;
    using MessagePack.Formatters;
    using System.Collections.Generic;

    public sealed class NotifyOverlayGridCellTerrainMsgFormatter : IMessagePackFormatter<global::Models.Msgs.NotifyOverlayGridCellTerrainMsg>
    {
        public void Serialize(ref MessagePackWriter writer, global::Models.Msgs.NotifyOverlayGridCellTerrainMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver resolver = options.Resolver;
            writer.WriteArrayHeader(3);
            writer.Write(value.LineGridId);
            // Terrain is written immediately after Points, so the list formatter must finish
            // writing the complete list before the Terrain value starts.
            resolver.GetFormatterWithVerify<List<global::Models.LinePoint>>().Serialize(ref writer, value.Points, options);
            resolver.GetFormatterWithVerify<global::Models.Interface.Terrain>().Serialize(ref writer, value.Terrain, options);
        }

        public global::Models.Msgs.NotifyOverlayGridCellTerrainMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                // Nil input throws InvalidOperationException instead of giving a null message.
                throw new System.InvalidOperationException("typecode is null, struct not supported");
            }

            IFormatterResolver resolver = options.Resolver;
            int length = reader.ReadArrayHeader();
            long ____LineGridId = default(long);
            List<global::Models.LinePoint> ____Points = null;
            // Defaults survive for any element the array lacks, so [9] yields LineGridId 9, a null
            // Points and Terrain at its default.
            global::Models.Interface.Terrain ____Terrain = default(global::Models.Interface.Terrain);
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        ____LineGridId = reader.ReadInt64();
                        break;
                    case 1:
                        ____Points = resolver.GetFormatterWithVerify<List<global::Models.LinePoint>>().Deserialize(ref reader, options);
                        break;
                    case 2:
                        ____Terrain = resolver.GetFormatterWithVerify<global::Models.Interface.Terrain>().Deserialize(ref reader, options);
                        break;
                    default:
                        reader.Skip();
                        break;
                }

            }

            var ____result = new global::Models.Msgs.NotifyOverlayGridCellTerrainMsg();
            ____result.LineGridId = ____LineGridId;
            ____result.Points = ____Points;
            ____result.Terrain = ____Terrain;
            return ____result;
        }
    }
}
