/*
 * Encodes GetLineGridRaceRspMsg as a two-element array of ErrorCode then Race, with Race encoded
 * by the resolver's LineGridRace formatter, and decodes the same layout by index.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;
using Models.Msgs;
using System;
using System.Buffers;

namespace AppCore.Formatters.Models.Msgs
{
	public sealed class GetLineGridRaceRspMsgFormatter : IMessagePackFormatter<GetLineGridRaceRspMsg>
	{
		public void Serialize(ref MessagePackWriter writer, GetLineGridRaceRspMsg value, MessagePackSerializerOptions options)
		{
			IFormatterResolver resolver = options.Resolver;
			// ErrorCode is element 0 and Race is element 1. Swapping them would make Deserialize
			// read the race object with ReadInt32.
			writer.WriteArrayHeader(2);
			writer.Write(value.ErrorCode);
			resolver.GetFormatterWithVerify<LineGridRace>().Serialize(ref writer, value.Race, options);
		}

		public GetLineGridRaceRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			if (reader.TryReadNil()) {
				throw new InvalidOperationException("typecode is null, struct not supported");
			}
			IFormatterResolver resolver = options.Resolver;
			int num = reader.ReadArrayHeader();
			int errorCode = 0;
			LineGridRace race = null;
			// Race stays null when the array has fewer than two elements, and indices from 2 up
			// are skipped.
			for (int i = 0; i < num; i++) {
				switch (i) {
				case 0:
					errorCode = reader.ReadInt32();
					continue;
				case 1:
					race = resolver.GetFormatterWithVerify<LineGridRace>().Deserialize(ref reader, options);
					continue;
				}
				reader.Skip();
			}
			return new GetLineGridRaceRspMsg {
				ErrorCode = errorCode,
				Race = race
			};
		}
	}
}
