/*
 * Encodes GetLineGridRaceRanksRspMsg as a three-element array in the order ErrorCode, Ranks,
 * ChangeTag, and decodes it back by index. The list goes to whatever formatter the resolver
 * supplies for List<LineGridRace>, so the element encoding is defined by that formatter.
 */
using MessagePack;
using MessagePack.Formatters;
using Models;
using Models.Msgs;
using System;
using System.Buffers;
using System.Collections.Generic;

namespace AppCore.Formatters.Models.Msgs
{
	public sealed class GetLineGridRaceRanksRspMsgFormatter : IMessagePackFormatter<GetLineGridRaceRanksRspMsg>
	{
		public void Serialize(ref MessagePackWriter writer, GetLineGridRaceRanksRspMsg value, MessagePackSerializerOptions options)
		{
			IFormatterResolver resolver = options.Resolver;
			writer.WriteArrayHeader(3);
			writer.Write(value.ErrorCode);
			// GetFormatterWithVerify throws if the resolver has no formatter for the list type,
			// rather than returning null.
			resolver.GetFormatterWithVerify<List<LineGridRace>>().Serialize(ref writer, value.Ranks, options);
			writer.Write(value.ChangeTag);
		}

		public GetLineGridRaceRanksRspMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			if (reader.TryReadNil()) {
				throw new InvalidOperationException("typecode is null, struct not supported");
			}
			IFormatterResolver resolver = options.Resolver;
			int num = reader.ReadArrayHeader();
			int errorCode = 0;
			List<LineGridRace> ranks = null;
			long changeTag = 0L;
			// Fields missing from a short array keep their defaults. For example, a two-element
			// array yields ErrorCode and Ranks with ChangeTag 0.
			for (int i = 0; i < num; i++) {
				switch (i) {
				case 0:
					errorCode = reader.ReadInt32();
					continue;
				case 1:
					ranks = resolver.GetFormatterWithVerify<List<LineGridRace>>().Deserialize(ref reader, options);
					continue;
				case 2:
					changeTag = reader.ReadInt64();
					continue;
				}
				reader.Skip();
			}
			return new GetLineGridRaceRanksRspMsg {
				ErrorCode = errorCode,
				Ranks = ranks,
				ChangeTag = changeTag
			};
		}
	}
}
