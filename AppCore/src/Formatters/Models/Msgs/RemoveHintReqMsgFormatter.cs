/*
 * Turns a RemoveHintReqMsg into a one-slot array carrying its HintType, and back again. The enum
 * is not cast here; it goes through the formatter the options' resolver returns for HintType, so
 * that formatter sets its wire form.
 */
using MessagePack;
using MessagePack.Formatters;
using System;
using Models.Msgs;
using Models;
using Network;

namespace AppCore.Formatters.Models.Msgs
{
	public sealed class RemoveHintReqMsgFormatter : IMessagePackFormatter<RemoveHintReqMsg>
    {
        public void Serialize(ref MessagePackWriter writer, RemoveHintReqMsg value, MessagePackSerializerOptions options)
        {
            IFormatterResolver resolver = options.Resolver;
            writer.WriteArrayHeader(1);
            resolver.GetFormatterWithVerify<global::Models.HintType>().Serialize(ref writer, value.Type, options);
        }
        public RemoveHintReqMsg Deserialize(ref MessagePackReader reader, MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new InvalidOperationException("typecode is null, struct not supported");
            }
            IFormatterResolver resolver = options.Resolver;
            int num = reader.ReadArrayHeader();
            // Starts at the enum's zero value, which is what an empty array produces.
            global::Models.HintType type = (global::Models.HintType)0;
            for (int i = 0; i < num; i++)
            {
                if (i == 0)
                {
                    // Uses the same resolver lookup as Serialize, so both sides must be configured
                    // with matching resolvers.
                    type = resolver.GetFormatterWithVerify<global::Models.HintType>().Deserialize(ref reader, options);
                }
                else
                {
                    reader.Skip();
                }
            }
            return new RemoveHintReqMsg { Type = type };
        }
    }
}
