/*
 * Maps NotifyInitBlocksMsg to a one-element MessagePack array whose slot holds the Blocks list.
 * The list is encoded by the List<Block> formatter from options.Resolver, and that formatter in
 * turn needs a Block formatter from the same resolver. Deserialize restores the list from index 0.
 */
using MessagePack;
using Models;
using Models.Msgs;

namespace AppCore.Formatters.Models.Msgs
{
    public sealed class NotifyInitBlocksMsgFormatter : global::MessagePack.Formatters.IMessagePackFormatter<NotifyInitBlocksMsg>
    {
        public void Serialize(ref global::MessagePack.MessagePackWriter writer, NotifyInitBlocksMsg value, global::MessagePack.MessagePackSerializerOptions options)
        {
            var formatterResolver = options.Resolver;
            // The outer array has a single element, and the whole list nests inside it as one
            // value.
            writer.WriteArrayHeader(1);
            // GetFormatterWithVerify throws if the resolver has no formatter for List<Block>.
            formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Models.Block>>().Serialize(ref writer, value.Blocks, options);
        }

        public NotifyInitBlocksMsg Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
        {
            if (reader.TryReadNil())
            {
                throw new global::System.InvalidOperationException("typecode is null, struct not supported");
            }

            var formatterResolver = options.Resolver;
            var length = reader.ReadArrayHeader();
            // If the array is empty, Blocks stays null rather than becoming an empty list, so
            // readers of the message must handle null.
            var __Blocks__ = default(global::System.Collections.Generic.List<global::Models.Block>);

            for (int i = 0; i < length; i++)
            {
                switch (i)
                {
                    case 0:
                        __Blocks__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.List<global::Models.Block>>().Deserialize(ref reader, options);
                        break;
                    default:
                        // Elements after the list are skipped, so extra trailing fields do not
                        // disturb decoding.
                        reader.Skip();
                        break;
                }
            }

            return new NotifyInitBlocksMsg
            {
                Blocks = __Blocks__,
            };
        }
    }
}
