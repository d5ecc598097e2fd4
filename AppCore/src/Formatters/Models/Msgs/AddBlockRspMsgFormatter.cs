/*
 * Maps AddBlockRspMsg to a two-element MessagePack array: ErrorCode at index 0 and Block at index
 * 1. ErrorCode is written as a plain integer. Block is delegated to the formatter that
 * options.Resolver returns, so that resolver must know the Block type. Deserialize restores both
 * values by position.
 */
using MessagePack;
using Models;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class AddBlockRspMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<AddBlockRspMsg>
    {
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, AddBlockRspMsg value, global::MessagePack.MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // Two matches the two writes below. Adding a field means raising this count and adding
            // a matching case in Deserialize.
            writer.WriteArrayHeader(2);
            writer.Write(value.ErrorCode);
            // GetFormatterWithVerify throws if the resolver has no Block formatter.
            formatterResolver.GetFormatterWithVerify<global::Models.Block>().Serialize(ref writer, value.Block, options);
        }

        public AddBlockRspMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            var __ErrorCode__ = default(int);
            var __Block__ = default(global::Models.Block);

            // With length 1 only ErrorCode is read, and Block keeps default(Block).
            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __ErrorCode__ = reader.ReadInt32();
                        break;
                    case 1:
                        __Block__ = formatterResolver.GetFormatterWithVerify<global::Models.Block>().Deserialize(ref reader, options);
                        break;
                    // Indexes past 1 are read over and dropped, so extra trailing fields are
                    // tolerated.
                    default:
                        reader.Skip();
                        break;
                }
            }

            return new AddBlockRspMsg
            {
                ErrorCode = __ErrorCode__,
                Block = __Block__,
            };
        }
    }
}
