/*
 * Encodes GetLineGridRaceReqMsg as a one-element array holding DefinName and decodes it by
 * position, handing the string itself to the resolver's string formatter.
 */
using MessagePack;
using MessagePack.Formatters;
using Models.Msgs;
using System;
using System.Buffers;

namespace AppCore.Formatters.Models.Msgs
{
	public sealed class GetLineGridRaceReqMsgFormatter : IMessagePackFormatter<GetLineGridRaceReqMsg>
	{
		public void Serialize(ref MessagePackWriter writer, GetLineGridRaceReqMsg value, MessagePackSerializerOptions options)
		{
			IFormatterResolver resolver = options.Resolver;
			writer.WriteArrayHeader(1);
			// Writing through the resolver rather than writer.Write keeps the string encoding
			// matched to the formatter that Deserialize uses at index 0.
			resolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DefinName, options);
		}

		public GetLineGridRaceReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
		{
			if (reader.TryReadNil()) {
				throw new InvalidOperationException("typecode is null, struct not supported");
			}
			IFormatterResolver resolver = options.Resolver;
			int num = reader.ReadArrayHeader();
			string definName = null;
			// With an empty array DefinName stays null, and extra elements are skipped.
			for (int i = 0; i < num; i++) {
				if (i == 0) {
					definName = resolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
				}
				else {
					reader.Skip();
				}
			}
			return new GetLineGridRaceReqMsg {
				DefinName = definName
			};
		}
	}
}
